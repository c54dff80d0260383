/*
 * Run whole game flows through FarmScene: the spin wheel, levelling up from a harvest, the house
 * upgrade, the settings menu and exit, sorting order by height, and the debug buttons. Starting
 * state is written to PlayerPrefs before Open or Restart, which reload it. The helpers read
 * managers and Image sprite names; Count counts live objects by name, so the tests can watch
 * effects being removed.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTest : FarmTest
{
    StatsManager Stats => farm.Get<StatsManager>();
    LevelManager Level => farm.Get<LevelManager>();
    HomeManager Home => farm.Get<HomeManager>();
    string SpriteOf(string name) => farm.Find(name).GetComponent<Image>().sprite?.name;
    static int Count(string name) => Engine.Objects.Count(go => go.name == name);

    [Fact]
    public void SpinWheelOpensAfterTheGuideAndPaysOneGiftFor100Gold()
    {
        // Before the guide is done, the spin and level buttons and a tap on Home open nothing.
        Open();
        farm.Press("SpinController", "BtnShowSpin");
        farm.Press("LevelManager", "BtnPopupLevel");
        farm.Tap("Home");
        Assert.False(IsOpen("popupSpin") || IsOpen("popupLevel"));

        // Only after a restart is the saved guide step past its end.
        PlayerPrefs.SetInt("GuideidStep", 11);
        farm = farm.Restart();
        farm.Press("SpinController", "BtnShowSpin");
        Assert.True(IsOpen("popupSpin"));
        Assert.Equal("Fantasic Spin", Text("txtNameSpin"));
        // One spin costs 100 gold (350 → 250). The second press while the wheel turns charges
        // nothing. "..." shows while spinning.
        farm.Press("SpinController", "BtnSpin");
        farm.Press("SpinController", "BtnSpin");
        Assert.Equal(250, Stats.numberGold);
        Assert.Equal("...", Text("txtNumberGift"));

        // Each of the eight gifts (at random) is paid once the wheel stops at its angle.
        float[] angles = { 337.5f, 292.5f, 247.5f, 202.5f, 157.5f, 112.5f, 67.5f, 22.5f };
        // Each entry is the index into the before/after arrays that a gift raises: 0 star, 1 gold,
        // 2 wood, 3 stone, 4 water.
        int[] stats = { 0, 2, 4, 0, 3, 4, 1, 3 }; // stars, wood, water, stars, stone, water, gold x5, stone
        var seen = new HashSet<int>();
        // The first spin was started above. Each later spin resets stats to exactly the 100-gold
        // price, and the loop stops after all eight gifts or 100 spins.
        for (int spin = 0; seen.Count < 8 && spin < 100; spin++)
        {
            if (spin > 0)
            {
                (Stats.numberStar, Stats.numberGold, Stats.numberWood, Stats.numberStone, Stats.numberWater) = (0, 100, 0, 0, 0);
                farm.Press("SpinController", "BtnSpin");
            }
            int[] before = { Stats.numberStar, Stats.numberGold, Stats.numberWood, Stats.numberStone, Stats.numberWater };
            farm.Wait(5.5f);
            Assert.False(farm.Get<SpinController>().checkSpin);
            // The gift index is the number after the first four characters of the gift sprite's
            // name.
            int gift = int.Parse(SpriteOf("imgGift").Substring(4));
            seen.Add(gift);
            Assert.InRange(farm.Find("spin").transform.eulerAngles.z, angles[gift] - 1, angles[gift] + 1);
            int paid = int.Parse(Text("txtNumberGift"));
            // The gold gift (6) pays 25–70; every other gift pays 5–14.
            Assert.InRange(paid, gift == 6 ? 25 : 5, gift == 6 ? 70 : 14);
            int[] after = { Stats.numberStar, Stats.numberGold, Stats.numberWood, Stats.numberStone, Stats.numberWater };
            // Only the gift's own stat grows, by the shown amount. Gold was already 0 after paying
            // for the spin.
            Assert.Equal(before.Select((v, i) => i == stats[gift] ? v + paid : v), after);
        }
        Assert.Equal(8, seen.Count);
        Assert.Equal("clip14", farm.Get<ControllerSound>().audio3.clip.name);
        string shown = Text("txtNumberGift");

        // At 60 frames a second the wheel also stops and pays.
        Stats.numberGold = 100;
        farm.Press("SpinController", "BtnSpin");
        // Stepped at 1/60 s, the wheel still stops within 5.5 s.
        Engine.Run(5.5f, 1f / 60f);
        Assert.False(farm.Get<SpinController>().checkSpin);
        shown = Text("txtNumberGift");

        // 99 gold is below the price: nothing is charged, the wheel does not start and the shown
        // gift stays.
        Stats.numberGold = 99;
        farm.Press("SpinController", "BtnSpin");
        Assert.Equal(99, Stats.numberGold);
        Assert.False(farm.Get<SpinController>().checkSpin);
        Assert.Equal(shown, Text("txtNumberGift"));
        farm.Press("SpinController", "BtnExitSpin");
        Assert.False(IsOpen("popupSpin"));
    }

    [Fact]
    public void HarvestReachingTheStarsLevelsUpUnlocksAndSaves()
    {
        // 99 stored stars plus a harvest reach the level threshold.
        PlayerPrefs.SetInt("statsManagernumberStar", 99);
        Open(guideDone: true);
        Assert.False(farm.Stables[1].activeSelf || farm.Lands[3].activeSelf || farm.Find("btnSeed2").activeSelf);
        farm.Tap("Field0");
        farm.Wait(0.6f);
        farm.Press("PopupFieldController", "BtnGrow");
        farm.Wait(21f);
        farm.Tap("Field0");

        // Level 2 resets stars to 0 with a new threshold of 120 and unlocks stable 1, land 3, seed
        // 2 and pet 1. Land 4 stays hidden.
        Assert.Equal((2, 0, 120), (Level.numberLevel, Stats.numberStar, Stats.numberStarUp));
        Assert.Equal("2", Text("txtLevel"));
        Assert.Equal("0/120", Text("txtStar"));
        Assert.Equal("Max: 520", Text("txtHouse0"));
        Assert.True(farm.Stables[1].activeSelf && farm.Lands[3].activeSelf && farm.Find("btnSeed2").activeSelf && farm.Find("btnPet1").activeSelf);
        Assert.False(farm.Find("btnSeedLocked2").activeSelf || farm.Lands[4].activeSelf);
        Assert.True(IsOpen("popupLevel"));
        Assert.Equal("2", Text("popupLevel_TxtNumberLevelUpdate"));
        Assert.Equal("+ Corn", Text("popupLevel_TxtNewUpdate0"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelManagernumberLevel"));

        // The harvest's effects go 3 s after they came.
        Assert.Equal(1, Count("effectHarvest(Clone)"));
        // The harvest effect stays at 2.9 s and is gone by 3.1 s.
        farm.Wait(2.9f);
        Assert.Equal(1, Count("effectHarvest(Clone)"));
        farm.Wait(0.2f);
        Assert.Equal(0, Count("effectHarvest(Clone)") + Count("effect(Clone)"));

        farm.Press("LevelManager", "BtnExitPopup");
        farm.Wait(0.3f);
        Assert.False(IsOpen("popupLevel") || IsOpen("shadowFloor"));
        farm.Press("LevelManager", "BtnPopupLevel");
        Assert.True(IsOpen("popupLevel"));

        farm = farm.Restart();
        Assert.Equal("2", Text("txtLevel"));
        Assert.Equal("0/120", Text("txtStar"));
        Assert.True(farm.Stables[1].activeSelf && farm.Lands[3].activeSelf);
        // Each level applied again at load adds its own level's ten.
        Level.LoadDataLevel(1);
        Assert.Equal(130, Stats.numberStarUp);
    }

    [Fact]
    public void HouseUpgradesWithLevel10And5000GoldAnd500Oil()
    {
        // Level 10, 4999 gold and 500 oil meet every requirement but gold, so tick1 marks the
        // unmet one.
        PlayerPrefs.SetInt("levelManagernumberLevel", 10);
        PlayerPrefs.SetInt("statsManagernumberGold", 4999);
        PlayerPrefs.SetInt("statsManagernumberOil", 500);
        Open(guideDone: true);
        farm.Tap("Home");
        Assert.True(IsOpen("popupLevel"));
        Assert.Equal(("Main House", "10", "+ New stable", "+ Oil Factory"),
            (Text("popupLevel_TxtName"), Text("popupLevel_TxtNumberLevelUpdate"), Text("popupLevel_TxtNewUpdate0"), Text("popupLevel_TxtNewUpdate1")));
        Assert.Equal(("tick0", "tick1", "tick0"), (SpriteOf("tick0"), SpriteOf("tick1"), SpriteOf("tick2")));
        Assert.Equal(("10", "+ 500/500"), (Text("txtHomeNumberLevel"), Text("txtHomeNumberOil")));
        Assert.True(farm.Find("btnUpdateHome0").activeSelf && farm.Find("btnUpdateHomeLock1").activeSelf);
        Assert.False(farm.Find("btnUpdateHome1").activeSelf || farm.Find("popupLevel_effectUpdate1").activeSelf);

        // With a requirement unmet, BtnLevelUp 1 shows inforUpHome and spends nothing.
        farm.Press("HomeManager", "BtnLevelUp", 1);
        Assert.True(IsOpen("inforUpHome"));
        Assert.False(IsOpen("inforLevel"));
        Assert.Equal((4999, 500, 1), (Stats.numberGold, Stats.numberOil, Home.numberLevelHome));
        Assert.Equal("home0", farm.Home.GetComponent<SpriteRenderer>().sprite.name);

        // One more gold: the popup, opened again, ticks all three and the house goes up.
        Stats.AddStats(1, 1);
        farm.Wait(0.6f);
        farm.Press("LevelManager", "BtnExitPopup");
        farm.Press("LevelManager", "BtnPopupLevel");
        Assert.Equal(("tick0", "tick0", "tick0"), (SpriteOf("tick0"), SpriteOf("tick1"), SpriteOf("tick2")));
        Assert.True(farm.Find("popupLevel_effectUpdate1").activeSelf);
        farm.Press("HomeManager", "BtnLevelUp", 1);
        // The upgrade spends 5000 gold and 500 oil. The next step needs level 20 and 1000 oil, so
        // tick0 turns unmet.
        Assert.Equal((0, 0, 2), (Stats.numberGold, Stats.numberOil, Home.numberLevelHome));
        Assert.Equal(2, PlayerPrefs.GetInt("homeManagernumberLevelHome"));
        Assert.Equal("home1", farm.Home.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(("20", "+ 0/1000", "tick1"), (Text("txtHomeNumberLevel"), Text("txtHomeNumberOil"), SpriteOf("tick0")));
        Assert.False(farm.Find("popupLevel_effectUpdate1").activeSelf);
        // Argument 0 shows inforLevel.
        farm.Press("HomeManager", "BtnLevelUp", 0);
        Assert.True(IsOpen("inforLevel"));

        // From level 20 the house at 1 still offers its first upgrade, and the house at 3 shows both.
        PlayerPrefs.SetInt("levelManagernumberLevel", 20);
        PlayerPrefs.SetInt("homeManagernumberLevelHome", 1);
        farm = farm.Restart();
        farm.Tap("Home");
        Assert.True(farm.Find("btnUpdateHome0").activeSelf && farm.Find("btnUpdateHomeLock1").activeSelf);
        PlayerPrefs.SetInt("homeManagernumberLevelHome", 3);
        farm = farm.Restart();
        farm.Tap("Home");
        Assert.True(farm.Find("btnUpdateHome0").activeSelf && farm.Find("btnUpdateHome1").activeSelf);
    }

    [Fact]
    public void SettingsMenuSoundAndExit()
    {
        Open();
        ControllerSound sound = farm.Get<ControllerSound>();
        Assert.Equal("clip0", sound.audio0.clip.name);
        Assert.True(sound.audio0.isPlaying);

        farm.Press("SettingController", "BtnSetting");
        // The second press right after the first leaves the menu opening.
        farm.Press("SettingController", "BtnSetting");
        farm.Wait(1f);
        Assert.True(IsOpen("shadowSetting"));
        Assert.Equal((7f, 2.5f), (farm.Find("btnSound").transform.position.x, farm.Find("btnSound").transform.position.y));
        Assert.Equal(1f, farm.Find("btnExit").transform.position.y);
        farm.Press("SettingController", "BtnSetting");
        farm.Wait(1f);
        Assert.False(IsOpen("shadowSetting"));
        Assert.Equal(4f, farm.Find("btnExit").transform.position.y);

        farm.Press("SettingController", "BtnSound");
        // BtnSound toggles AudioListener.pause and swaps the button sprite; a click plays clip1.
        Assert.True(AudioListener.pause);
        Assert.Equal("sound1", SpriteOf("btnSound"));
        farm.Press("SettingController", "BtnSound");
        Assert.False(AudioListener.pause);
        Assert.Equal("sound0", SpriteOf("btnSound"));
        Assert.Equal("clip1", sound.audio1.clip.name);

        farm.Press("SettingController", "BtnExit");
        Assert.True(IsOpen("popupExit") && IsOpen("shadowFloor"));
        Assert.Equal("Do you want exit game?", Text("txtExit"));
        farm.Wait(1f);
        farm.Press("SettingController", "BtnNoPopupExit");
        Assert.False(IsOpen("popupExit") || IsOpen("shadowFloor"));
        farm.Wait(1f);
        // With the popup closed, Escape opens it again.
        farm.Key(KeyCode.Escape);
        Assert.True(IsOpen("popupExit"));

        farm.Press("SettingController", "BtnYesPopupExit");
        Assert.True(IsOpen("shadowGame"));
        // The thank-you screen appears between 0.9 and 1.1 s after Yes, and quitting is requested
        // between 2.4 and 2.7 s.
        farm.Wait(0.9f);
        Assert.False(IsOpen("ThankYou"));
        farm.Wait(0.2f);
        Assert.True(IsOpen("ThankYou"));
        farm.Wait(1.3f);
        Assert.False(Engine.QuitRequested);
        farm.Wait(0.3f);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SortingOrderFollowsHeight()
    {
        Open();
        int tree = farm.Trees[0].GetComponent<Renderer>().sortingOrder, stone = farm.Stones[0].GetComponent<Renderer>().sortingOrder;
        // Trees sort between 200 and 250, and the stone about 10 above the tree.
        Assert.InRange(tree, 200, 250);
        Assert.InRange(stone - tree, 9, 11);

        // Bands of 0.3 from y = -17 down one order each: -8.15 is in band 30, -10.85 in band 21.
        OrderStatic order = farm.Trees[0].GetComponent<OrderStatic>();
        order.transform.position = new Vector3(6f, -8.15f, 0f);
        order.setOrderLayer();
        Assert.Equal(220, order.GetComponent<Renderer>().sortingOrder);
        order.transform.position = new Vector3(6f, -10.85f, 0f);
        order.setOrderLayer();
        Assert.Equal(229, order.GetComponent<Renderer>().sortingOrder);
        (order._checkBonus, order.x) = (true, 5);
        order.setOrderLayer();
        Assert.Equal(234, order.GetComponent<Renderer>().sortingOrder);
    }

    [Fact]
    public void DebugButtonsFillStatsAndStoreAndSkipTheGuide()
    {
        Open();
        // Test jumps the guide to step 20 and level 2, fills stats, and sets most store items to
        // 100 (saw stays 0), saving them. Test1 sets oil to 100.
        farm.Press("StatsManager", "Test");
        Assert.Equal(20, farm.Get<Guide>().idStep);
        Assert.Equal(2, Level.numberLevel);
        Assert.Equal((2350, 520, 520, 520), (Stats.numberGold, Stats.numberWood, Stats.numberStone, Stats.numberWater));
        StoreManager store = farm.Get<StoreManager>();
        Assert.Equal((100, 100, 100, 100, 0), (store.numberRice, store.numberPork, store.numberFruit2, store.numberBasket, store.numberSaw));
        Assert.Equal(100, PlayerPrefs.GetInt("storeManagernumberEgg"));
        Assert.Equal("100", Text("txtCrop0"));
        farm.Press("StatsManager", "Test1");
        Assert.Equal(100, Stats.numberOil);
        Assert.Equal(100, PlayerPrefs.GetInt("statsManagernumberOil"));

        farm.Wait(0.6f);
        // With the guide skipped, the field popup and the spin wheel open at once.
        farm.Tap("Field1");
        Assert.True(IsOpen("popupField"));
        farm.Press("SpinController", "BtnShowSpin");
        Assert.True(IsOpen("popupSpin"));
    }
}
