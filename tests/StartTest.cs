/*
 * Three tests open the farm and read its on-screen texts: the defaults of a new farm, the values
 * preloaded into PlayerPrefs, and the Vietnamese texts shown under a vi-VN UI culture. Prefs and
 * culture are both set before Open, so the farm that opens reads them. The pref keys are a manager
 * prefix followed by a field name.
 */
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

    [Fact]
    public void SavedStatsStoreLevelAndGuideLoad()
    {
        // Each key becomes, for example, "statsManagernumberGold" = 1234, which the gold text
        // shows as "1234".
        foreach (var (key, value) in new[] { ("Star", 40), ("StarUp", 150), ("Gold", 1234), ("Wood", 300), ("WoodMax", 600), ("Stone", 200), ("Water", 100), ("WaterMax", 700) })
            PlayerPrefs.SetInt("statsManagernumber" + key, value);
        PlayerPrefs.SetInt("storeManagernumberRice", 7);
        PlayerPrefs.SetInt("storeManagernumberPork", 3);
        PlayerPrefs.SetInt("levelManagernumberLevel", 3);
        Open(guideDone: true);
        // No StoneMax is saved, so stone shows 200 against the max of 500, which matches
        // txtHouse1's "Max: 500".
        Assert.Equal(("40/150", "1234", "300/600", "200/500", "100/700"), (Text("txtStar"), Text("txtGold"), Text("txtWood"), Text("txtStone"), Text("txtWater")));
        Assert.Equal(("Max: 600", "Max: 500", "Max: 700"), (Text("txtHouse0"), Text("txtHouse1"), Text("txtHouse2")));
        // The 7 rice appear both in the crop list and in market slot 0, and the 3 pork in
        // txtCattle4.
        Assert.Equal(("3", "7", "3", "7"), (Text("txtLevel"), Text("txtCrop0"), Text("txtCattle4"), Text("txtMarketItem0")));
        // At level 3, land 4, stable 2 and seed button 3 are shown, while land 5 and stable 3 stay
        // hidden.
        Assert.True(farm.Lands[4].activeSelf && farm.Stables[2].activeSelf && farm.Find("btnSeed3").activeSelf);
        Assert.False(farm.Lands[5].activeSelf || farm.Stables[3].activeSelf);
        Assert.False(IsOpen("popupGuide0") || IsOpen("popupGuide1"));
    }

    [Fact]
    public void VietnameseMachineGetsVietnameseTexts()
    {
        // The culture is set before Open, so the texts load in Vietnamese.
        CultureInfo.CurrentUICulture = new CultureInfo("vi-VN");
        Open();
        Assert.Equal("Chợ Quê", Text("txtMarket"));
        Assert.Equal("Chứa: 500", Text("txtHouse0"));
        Assert.Equal("Chào mừng bạn đến với Happy Farm <3", Text("txtGuide0"));
    }
}
