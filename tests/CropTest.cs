/*
 * Job 3: crops on a free field after the guide, from the seed popup to the harvest, across a
 * restart.
 */
using Core.Services;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Corn on field 2: a purchase refused for lack of gold, growth stages, a restart partway through
/// growth, then the harvest.
/// </summary>
public class CropTest : FarmTest
{
    /// <summary>A start time saved the way the timers save it, some seconds ago: the time a
    /// closed game lets pass.</summary>
    internal static string SavedSecondsAgo(int seconds)
    {
        // Only day, hour, minute and second of the UTC time are written, joined by colons,
        // matching the "timefield2product" value the restart reads.
        DateTime t = DateTime.UtcNow.AddSeconds(-seconds);
        return t.Day + ":" + t.Hour + ":" + t.Minute + ":" + t.Second;
    }

    [Fact]
    public void SeedIsBoughtGrowsByThirdsAcrossARestartAndIsHarvested()
    {
        Open(guideDone: true);
        var stats = farm.Get<StatsManager>();
        var buy = farm.Find("popupField_btnBuy").GetComponent<Button>();
        farm.Tap("Field2");
        // The seed popup needs 0.6 s to open. Rice is the default choice.
        farm.Wait(0.6f);
        Assert.True(IsOpen("popupField"));
        Assert.Equal("Rice", Text("popupField_txtName"));

        // Too little gold: the corn can't be bought.
        stats.numberGold = 15;
        // Corn (choice 2) costs 20, so with 15 gold the buy button is disabled. BtnGrow then
        // spends nothing, leaves the field at status 0 and saves no timer.
        farm.Press("PopupFieldController", "BtnPlant", 2);
        Assert.Equal("Corn", Text("popupField_txtName"));
        Assert.Equal("Price:", Text("popupField_txtPrice"));
        Assert.Equal("20", Text("popupField_txtNumberPrice"));
        Assert.Equal("Time: 30s\nItems: Corn\nBonus: +3 Exp", Text("popupField_txtInfo"));
        Assert.False(buy.enabled);
        farm.Press("PopupFieldController", "BtnGrow");
        Assert.Equal(15, stats.numberGold);
        Assert.Equal(0, farm.Fields[2].GetComponent<FieldManager>().idStatusField);
        Assert.False(PlayerPrefs.HasKey("timefield2product"));

        stats.numberGold = 350;
        farm.Press("PopupFieldController", "BtnPlant", 2);
        Assert.True(buy.enabled);
        farm.Press("PopupFieldController", "BtnGrow");
        // 350 − 20 = 330. Planting sets status 1 in the saved field and stores the start time.
        Assert.Equal("330", Text("txtGold"));
        Assert.False(IsOpen("popupField"));
        Assert.True(PlayerPrefs.HasKey("timefield2product"));
        Assert.Equal(1, new FieldServices().getFieldById(2).Idstatusfield);
        SpriteRenderer crop = farm.Find("Crop2").GetComponent<SpriteRenderer>();
        Assert.True(crop.gameObject.activeSelf);
        // The 30 s growth shows three sprites, one per 10 s: crop6, then crop7 after 11 s.
        Assert.Equal("crop6", crop.sprite.name);
        Assert.InRange(farm.Fields[2].GetComponent<TimeField>().timeRemaining, 29, 30);
        farm.Wait(11f);
        Assert.Equal("crop7", crop.sprite.name);

        // The game is closed while the corn grows and opened 25 s after it was planted.
        PlayerPrefs.SetString("timefield2product", SavedSecondsAgo(25));
        farm = farm.Restart();
        var field = farm.Fields[2].GetComponent<FieldManager>();
        crop = farm.Find("Crop2").GetComponent<SpriteRenderer>();
        Assert.Equal((1, 2), (field.idStatusField, field.idPlant));
        Assert.True(crop.gameObject.activeSelf);
        Assert.Equal("crop8", crop.sprite.name);
        Assert.InRange(farm.Fields[2].GetComponent<TimeField>().timeRemaining, 3, 5);
        farm.Wait(5.5f);
        Assert.Equal(2, field.idStatusField);
        Assert.Equal(2, new FieldServices().getFieldById(2).Idstatusfield);

        // Tapping a ripe field harvests it: 2 corn and the +3 stars. The field is reset to 0 and
        // inactive, and its timer key is removed.
        farm.Tap("Field2");
        Assert.Equal(2, farm.Get<StoreManager>().numberCorn);
        Assert.Equal("2", Text("txtCrop2"));
        Assert.Equal("3/100", Text("txtStar"));
        Assert.Equal(0, field.idStatusField);
        Assert.False(crop.gameObject.activeSelf);
        Field saved = new FieldServices().getFieldById(2);
        Assert.Equal((0, false), (saved.Idstatusfield, saved.Activeplant));
        Assert.False(PlayerPrefs.HasKey("timefield2product"));
        Assert.False(IsOpen("popupField"));
    }
}
