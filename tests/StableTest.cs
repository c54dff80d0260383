/*
 * Job 4: pets in a free stable, from the pet popup to the harvest, across a restart.
 */
using Core.Services;
using UnityEngine;

public class StableTest : FarmTest
{
    [Fact]
    public void PetsAreBoughtUpToTheLevelsCapGrowAcrossARestartAndAreHarvested()
    {
        Open(guideDone: true);
        var stats = farm.Get<StatsManager>();
        var level = farm.Get<LevelManager>();
        farm.Tap("Stable0");
        farm.Wait(0.6f);
        Assert.True(IsOpen("popupStable"));
        // Index 0 selects the chicken, priced at 50 per pet.
        farm.Press("PopupStableController", "BtnPet", 0);
        Assert.Equal("Chicken", Text("popupStable_txtName"));
        Assert.Equal("Time: 60s\nItems: Egg\nBonus: +1 Exp", Text("popupStable_txtInfo"));
        Assert.Equal("50", Text("popupStable_txtNumberPrice"));

        // One pet below level 17, two below 27, then three.
        farm.Press("PopupStableController", "BtnNumberPet", 1);
        // At the starting level the +1 press leaves the price at 50, so the count stays at one.
        Assert.Equal("50", Text("popupStable_txtNumberPrice"));
        level.numberLevel = 17;
        // At level 17 two presses reach 100, two chickens at 50 each.
        farm.Press("PopupStableController", "BtnNumberPet", 1);
        farm.Press("PopupStableController", "BtnNumberPet", 1);
        Assert.Equal("100", Text("popupStable_txtNumberPrice"));
        level.numberLevel = 27;
        // At level 27 the count reaches three: 3 × 50 = 150, and the third pet slot shows.
        farm.Press("PopupStableController", "BtnNumberPet", 1);
        farm.Press("PopupStableController", "BtnNumberPet", 1);
        Assert.Equal("150", Text("popupStable_txtNumberPrice"));
        Assert.True(IsOpen("popupStable_pet2"));

        // 140 gold buys no three chickens; two, it does.
        stats.numberGold = 140;
        // 140 gold is below the 150 price, so the grow is refused: gold, status and the timer key
        // are all left alone.
        farm.Press("PopupStableController", "BtnGrow");
        Assert.Equal(140, stats.numberGold);
        Assert.Equal(0, farm.Stables[0].GetComponent<StableManager>().idStatusStable);
        Assert.False(PlayerPrefs.HasKey("timestable0product"));
        farm.Press("PopupStableController", "BtnNumberPet", -1);
        Assert.False(IsOpen("popupStable_pet2"));
        // Two chickens cost 100, so gold drops from 140 to 40 and the popup closes.
        farm.Press("PopupStableController", "BtnGrow");
        Assert.Equal("40", Text("txtGold"));
        Assert.Equal("2/100", Text("txtStar"));
        Assert.False(IsOpen("popupStable"));
        Assert.True(IsOpen("Stable0Pet2") && IsOpen("Stable0Pet7") && !IsOpen("Stable0Pet12"));
        Stable saved = new StableServices().getStableByID(0);
        Assert.Equal((1, 0, 2, true), (saved.Idstatusstable, saved.Idpet, saved.Numberpet, saved.Activepet));
        // The range 59 to 60 leaves room for the frames that pass after the 60 s timer starts.
        Assert.InRange(farm.Stables[0].GetComponent<TimeStable>().timeRemaining, 59, 60);

        // The game is closed while the chickens grow and opened 50 s after they were bought.
        PlayerPrefs.SetString("timestable0product", CropTest.SavedSecondsAgo(50));
        // The purchase time is set 50 s back before the restart, so the timer resumes near 60 − 50
        // = 10 s; the range 8 to 10 allows for time already spent.
        farm = farm.Restart();
        var stable = farm.Stables[0].GetComponent<StableManager>();
        Assert.Equal((1, 0, 2), (stable.idStatusStable, stable.idPet, stable.numberPet));
        Assert.True(IsOpen("Stable0Pet2") && IsOpen("Stable0Pet7"));
        Assert.False(IsOpen("itemHarvest0"));
        Assert.InRange(farm.Stables[0].GetComponent<TimeStable>().timeRemaining, 8, 10);
        // Waiting 10.5 s runs out the remaining time, so the stable ripens, shows its harvest item
        // and saves status 2.
        farm.Wait(10.5f);
        Assert.Equal(2, stable.idStatusStable);
        Assert.True(IsOpen("itemHarvest0"));
        saved = new StableServices().getStableByID(0);
        Assert.Equal((2, 2), (saved.Idstatusstable, saved.Numberpet));

        // The tap harvests 4 eggs from the two chickens, then resets the stable and its save to
        // empty and deletes the timer key.
        farm.Tap("Stable0");
        Assert.Equal(4, farm.Get<StoreManager>().numberEgg);
        Assert.Equal("4", Text("txtCattle0"));
        Assert.Equal("3/100", Text("txtStar"));
        Assert.Equal(0, stable.idStatusStable);
        Assert.False(IsOpen("Stable0Pet2") || IsOpen("Stable0Pet7") || IsOpen("itemHarvest0"));
        saved = new StableServices().getStableByID(0);
        Assert.Equal((0, 0, false), (saved.Idstatusstable, saved.Numberpet, saved.Activepet));
        Assert.False(PlayerPrefs.HasKey("timestable0product"));
    }
}
