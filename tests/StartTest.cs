using System.Globalization;
using UnityEngine;

public class StartTest : FarmTest
{
    [Fact]
    public void NewFarmShowsTheStartingStatsLevelAndMarket()
    {
        Open();
        Assert.Equal("0/100", Text("txtStar"));
        Assert.Equal("350", Text("txtGold"));
        Assert.Equal("450/500", Text("txtWood"));
        Assert.Equal("Max: 500", Text("txtHouse0"));
        Assert.Equal("1", Text("txtLevel"));
        Assert.Equal("Market", Text("txtMarket"));
        Assert.Equal("Welcome to the Happy Farm!", Text("txtGuide0"));
    }
}
