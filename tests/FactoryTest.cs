/*
 * Drive factory plots through their popup: the build cost check, the 30 s construction, item
 * production, harvest into stock, and an upgrade gated by player level. Progress is kept in
 * PlayerPrefs keys per plot, so a restart restores type, state and sprite. TimeFactory.SaveTime
 * rewinds the stored clocks to stand for time passed while the game was closed. Plots 9 and 10
 * show a lock popup until level 10. The helpers read StatsManager and LandManager and the plot's
 * sprite name, which is null when no sprite is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class FactoryTest : FarmTest
{
    StatsManager Stats => farm.Get<StatsManager>();
    LandManager Land(int i) => farm.Lands[i].GetComponent<LandManager>();
    string Sprite(int land) => farm.Lands[land].GetComponent<SpriteRenderer>().sprite?.name;

    [Fact]
    public void WoodFactoryIsBuiltMakesWoodAndUpgradesAtItsLevel()
    {
        Open(guideDone: true);
        farm.Tap("Land0");
        Assert.True(IsOpen("popupStatesBuild0"));
        Assert.Equal("Wood Factory", Text("txtFactoryName"));
        Assert.Equal(new[] { "100", "100", "100", "100" }, new[] { "txtFactoryGold", "txtFactoryWood", "txtFactoryStone", "txtFactoryWater" }.Select(Text));
        Assert.True(farm.Find("btnBuild").GetComponent<Button>().enabled);

        farm.Press("PopupFactoryController", "BtnBuild");
        // Gold drops by the 100 build cost, to 250. The plot is in state 1 (building) with factory
        // type 0 (wood).
        Assert.Equal((250, 350, 350, 350), (Stats.numberGold, Stats.numberWood, Stats.numberStone, Stats.numberWater));
        Assert.Equal("250", Text("txtGold"));
        Assert.Equal((1, 0), (Land(0).idStatesBuild, Land(0).idFactory));
        // The plot's build state and type are saved under these keys, with the plot index
        // appended.
        Assert.Equal(("True", 0, 1), (PlayerPrefs.GetString("actived0"), PlayerPrefs.GetInt("typefacetory0"), PlayerPrefs.GetInt("statesbuild0")));
        Assert.Equal("factory0", Sprite(0));
        Assert.True(farm.Find("Land0Look0").activeSelf);
        farm.Wait(0.6f);
        Assert.False(IsOpen("popupStatesBuild0"));

        // The 30 s construction: the plot shows the time left, then the factory works.
        farm.Tap("Land0");
        Assert.True(IsOpen("popupStatesBuild1"));
        // The time text ends in "s", which is trimmed before parsing.
        Assert.InRange(int.Parse(Text("txtFactoryTime").TrimEnd('s')), 28, 30);
        farm.Press("PopupFactoryController", "BtnExit");
        // After 27 s the plot is still building; after 31 s it is state 2 and the sprite changes.
        farm.Wait(27f);
        Assert.Equal(1, Land(0).idStatesBuild);
        farm.Wait(4f);
        Assert.Equal(2, Land(0).idStatesBuild);
        Assert.Equal(2, PlayerPrefs.GetInt("statesbuild0"));
        Assert.Equal("factory1", Sprite(0));

        // One item per 10 s, harvested into wood.
        farm.Wait(25f);
        farm.Tap("Land0");
        Assert.True(IsOpen("popupStatesBuild2"));
        Assert.Equal("2/10", Text("txtFactoryItems"));
        Assert.Equal("300", Text("txtFactoryUpgrade"));
        farm.Press("PopupFactoryController", "BtnHarvest");
        // Harvesting adds the 2 items to wood (350 → 352) and saves the item counter as 0.
        Assert.Equal(352, Stats.numberWood);
        Assert.Equal("0/10", Text("txtFactoryItems"));
        Assert.Equal(0, PlayerPrefs.GetInt("numberitems0"));

        // The second level of the wood factory opens at level 12.
        Stats.numberGold = 1000;
        // At level 11 the upgrade is refused and no gold is spent. At 12 it costs 300 (1000 →
        // 700), reaches state 3 and raises the maximum to 60.
        farm.Find("LevelManager").GetComponent<LevelManager>().numberLevel = 11;
        farm.Press("PopupFactoryController", "BtnUpgrade");
        Assert.Equal((1000, 2), (Stats.numberGold, Land(0).idStatesBuild));
        farm.Find("LevelManager").GetComponent<LevelManager>().numberLevel = 12;
        farm.Press("PopupFactoryController", "BtnUpgrade");
        Assert.Equal((700, 3, 3), (Stats.numberGold, Land(0).idStatesBuild, PlayerPrefs.GetInt("statesbuild0")));
        Assert.Equal("factory2", Sprite(0));
        Assert.Equal("0/60", Text("txtFactoryItems"));
    }

    [Fact]
    public void TooLittleWoodRefusesABuildAndFactoriesShowAfterARestart()
    {
        Open(guideDone: true);
        // 99 wood is below the 100 needed. The button shows btnBuy1 and is disabled, and BtnBuild
        // changes nothing.
        Stats.numberWood = 99;
        farm.Tap("Land1");
        Assert.Equal("btnBuy1", farm.Find("btnBuild").GetComponent<Image>().sprite.name);
        Assert.False(farm.Find("btnBuild").GetComponent<Button>().enabled);
        farm.Press("PopupFactoryController", "BtnBuild");
        Assert.Equal((350, 99, 0), (Stats.numberGold, Stats.numberWood, Land(1).idStatesBuild));
        Assert.True(IsOpen("popupStatesBuild0"));

        // A stone factory (type 1, 150 gold) on plot 1, a wood factory built on plot 0.
        Stats.numberWood = 450;
        // Argument 1 selects the stone factory, which costs 150 gold.
        farm.Press("PopupFactoryController", "LoadDataInforStep0", 1);
        Assert.Equal("Stone Factory", Text("txtFactoryName"));
        Assert.Equal("150", Text("txtFactoryGold"));
        farm.Press("PopupFactoryController", "BtnBuild");
        Assert.Equal((200, 350), (Stats.numberGold, Stats.numberWood));
        Assert.Equal((1, 1), (Land(1).idStatesBuild, Land(1).idFactory));
        Assert.Equal("factory4", Sprite(1));
        Assert.True(farm.Find("Land1Look1").activeSelf);
        farm.Wait(1f);
        farm.Tap("Land0");
        farm.Press("PopupFactoryController", "BtnBuild");
        farm.Wait(32f);
        Assert.Equal((2, 1), (Land(0).idStatesBuild, Land(1).idStatesBuild));

        // Closed while the clock runs on: plot 0 makes 25 s of items, plot 1 has built for 30 s of 40.
        farm.Lands[0].GetComponent<TimeFactory>().SaveTime("product", 25);
        farm.Lands[1].GetComponent<TimeFactory>().SaveTime("build", 30);
        farm = farm.Restart();
        Assert.Equal((2, 0, 10), (Land(0).idStatesBuild, Land(0).idFactory, Land(0).numberItemMax));
        Assert.Equal("factory1", Sprite(0));
        Assert.True(farm.Find("Land0Look0").activeSelf);
        Assert.Equal((1, 1), (Land(1).idStatesBuild, Land(1).idFactory));
        Assert.Equal("factory4", Sprite(1));
        // 350 − 150 − 100 = 100 gold after both builds.
        Assert.Equal("100", Text("txtGold"));
        Assert.Equal(2, Land(0).numberItem);
        farm.Wait(2.5f);
        Assert.Equal(1, Land(1).idStatesBuild);
        farm.Wait(9f);
        Assert.Equal(2, Land(1).idStatesBuild);
        Assert.Equal("factory5", Sprite(1));
    }

    [Fact]
    public void PlotsNineAndTenAreLockedBelowLevelTen()
    {
        // Saved before Open, so the farm loads at level 9. Both plots are shown but open only the
        // lock popup. Raising the level at runtime to 10 lets plot 10 open the build popup.
        PlayerPrefs.SetInt("levelManagernumberLevel", 9);
        Open(guideDone: true);
        Assert.True(farm.Lands[9].activeSelf && farm.Lands[10].activeSelf);
        foreach (string plot in new[] { "Land9", "Land10" })
        {
            farm.Tap(plot);
            Assert.True(IsOpen("popupLockLevel"));
            Assert.False(IsOpen("popupStatesBuild0"));
            Assert.Equal("Level 10\nComming soon!!!", Text("txtPopupLockLevel"));
            farm.Wait(0.6f);
            farm.Press("PopupFactoryController", "BtnExit");
            farm.Wait(0.3f);
            Assert.False(IsOpen("popupLockLevel"));
        }
        farm.Find("LevelManager").GetComponent<LevelManager>().numberLevel = 10;
        farm.Tap("Land10");
        Assert.True(IsOpen("popupStatesBuild0"));
        Assert.False(IsOpen("popupLockLevel"));
    }
}
