/*
 * Jobs 6, 7 and 8: trees cut or picked with tools, stones blown up with explosives, and the
 * market that sells the harvest and buys the tools, its counts kept across a restart.
 */
using UnityEngine;

public class StoreTest : FarmTest
{
    [Fact]
    public void MarketSellsAllOfAnItemBuysToolsAndKeepsTheStoreAcrossARestart()
    {
        Open(guideDone: true);
        var stats = farm.Get<StatsManager>();
        var store = farm.Get<StoreManager>();
        store.AddStore(3, 4);
        store.AddStore(9, 3);
        farm.Press("StoreManager", "BtnShowMarket");
        Assert.True(IsOpen("popupMarket"));
        Assert.Equal("4", Text("txtMarketItem3"));

        // Selling index 3 sells all 4 tomatoes at once: the count, the market text and the crop
        // text all fall to 0.
        farm.Press("StoreManager", "BtnSell", 3);
        Assert.Equal("450", Text("txtGold"));
        Assert.Equal(0, store.numberTomato);
        Assert.Equal("0", Text("txtMarketItem3"));
        Assert.Equal("0", Text("txtCrop3"));
        // Index 5 holds nothing, so the sale leaves gold unchanged.
        farm.Press("StoreManager", "BtnSell", 5);
        Assert.Equal(450, stats.numberGold);

        // An axe (index 18) costs 20: gold goes from 450 to 430.
        farm.Press("StoreManager", "BtnBuy", 18);
        Assert.Equal((430, 1), (stats.numberGold, store.numberAxe));
        Assert.Equal("1", Text("txtMarketItem18"));
        // Below level 12 the saw (index 21) is refused; at level 12 it costs 50, taking gold from
        // 430 to 380.
        farm.Press("StoreManager", "BtnBuy", 21);
        Assert.Equal((430, 0), (stats.numberGold, store.numberSaw));
        farm.Get<LevelManager>().numberLevel = 12;
        farm.Press("StoreManager", "BtnBuy", 21);
        Assert.Equal((380, 1), (stats.numberGold, store.numberSaw));
        // Taking 351 gold through stat 1 leaves 29, which is too little for explosives (index 19),
        // so the buy is refused.
        stats.MinusStats(1, 351);
        farm.Press("StoreManager", "BtnBuy", 19);
        Assert.Equal((29, 0), (stats.numberGold, store.numberExplosives));

        // After the restart the tomato count stays 0, while the cane, tool counts and gold are
        // loaded back.
        farm = farm.Restart();
        store = farm.Get<StoreManager>();
        Assert.Equal((3, 0, 1, 1), (store.numberCane, store.numberTomato, store.numberAxe, store.numberSaw));
        Assert.Equal("3", Text("txtCrop9"));
        Assert.Equal("3", Text("txtMarketItem9"));
        Assert.Equal("29", Text("txtGold"));
    }

    [Fact]
    public void RipeTreesGiveWoodOrFruitByToolAndGrowAgain()
    {
        Open(guideDone: true);
        var stats = farm.Get<StatsManager>();
        var store = farm.Get<StoreManager>();
        var level = farm.Get<LevelManager>();
        // Stocks the tools: 2 axes (18), 1 explosive (19), 1 basket (20) and 2 saws (21).
        store.AddStore(18, 2);
        store.AddStore(19, 1);
        store.AddStore(20, 1);
        store.AddStore(21, 2);
        var tree0 = farm.Trees[0].GetComponent<TreeController>();
        Assert.True(tree0.checkAdult);

        farm.Tap("Tree0");
        Assert.True(IsOpen("popupAxe0"));
        Assert.Equal(("2", "2"), (Text("txtNumberAxe0"), Text("txtNumberSaw0")));
        // The axe turns the ripe tree into 2 wood (452) and uses one axe; the tree stops being
        // adult, so a second tap opens no popup.
        farm.Press("Tree0", "BtnAxe");
        Assert.Equal((452, 1), (stats.numberWood, store.numberAxe));
        Assert.False(tree0.checkAdult);
        Assert.False(IsOpen("popupAxe0"));
        farm.Tap("Tree0");
        Assert.False(IsOpen("popupAxe0"));
        farm.Wait(5f);
        Assert.InRange(farm.Trees[0].GetComponent<TimeTree>().timeRemaining, 54, 55);

        // The big tree takes no axe, and the saw only from level 12.
        farm.Press("Tree2", "BtnAxe");
        level.numberLevel = 11;
        farm.Press("Tree2", "BtnSaw");
        Assert.Equal((452, 1, 2), (stats.numberWood, store.numberAxe, store.numberSaw));
        level.numberLevel = 12;
        // At level 12 the saw gives 10 wood (452 to 462) and uses one saw.
        farm.Press("Tree2", "BtnSaw");
        Assert.Equal((462, 1), (stats.numberWood, store.numberSaw));
        Assert.False(farm.Trees[2].GetComponent<TreeController>().checkAdult);

        // The basket picks fruit from level 11.
        farm.Tap("Tree1");
        Assert.Equal("1", Text("txtNumberBasket1"));
        level.numberLevel = 10;
        farm.Press("Tree1", "BtnBasket");
        Assert.Equal(0, store.numberFruit0);
        level.numberLevel = 11;
        // At level 11 the basket picks 2 fruit and is used up, while the explosive count stays at
        // 1.
        farm.Press("Tree1", "BtnBasket");
        Assert.Equal((2, 0, 1), (store.numberFruit0, store.numberBasket, store.numberExplosives));
        Assert.False(farm.Trees[1].GetComponent<TreeController>().checkAdult);

        farm.Wait(56f);
        Assert.True(tree0.checkAdult);

        // A tree cut on the last day of last month is ripe when the farm opens this month.
        DateTime cut = DateTime.UtcNow.AddDays(-DateTime.UtcNow.Day);
        PlayerPrefs.SetString("timetree" + tree0.idType + "starttime" + tree0.idTree, cut.Day + ":" + cut.Hour + ":" + cut.Minute + ":" + cut.Second);
        farm = farm.Restart();
        Assert.True(farm.Trees[0].GetComponent<TreeController>().checkAdult);
    }

    [Fact]
    public void RipeStoneGivesStoneForAnExplosiveAndRegrows()
    {
        Open(guideDone: true);
        var store = farm.Get<StoreManager>();
        store.AddStore(19, 1);
        var stone = farm.Stones[0].GetComponent<StoneController>();
        Assert.True(stone.checkAdult);

        farm.Tap("Stone0");
        Assert.True(IsOpen("popupExplosives0"));
        Assert.Equal("1", Text("txtNumberExplosives0"));
        // One explosive gives 2 stone (450 to 452); the second press, with none left, changes
        // nothing.
        farm.Press("Stone0", "BtnExplosives");
        Assert.Equal((452, 0), (farm.Get<StatsManager>().numberStone, store.numberExplosives));
        Assert.Equal("452/500", Text("txtStone"));
        Assert.False(stone.checkAdult);
        Assert.False(IsOpen("popupExplosives0"));
        farm.Press("Stone0", "BtnExplosives");
        Assert.Equal(452, farm.Get<StatsManager>().numberStone);

        // The stone is still not ripe at 44 s but is ripe by 46 s.
        farm.Wait(44f);
        Assert.False(stone.checkAdult);
        farm.Wait(2f);
        Assert.True(stone.checkAdult);
    }
}
