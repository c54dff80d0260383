/*
 * The field, land-factory and stable services: a first read seeds saved progress from the asset
 * (src/Resources, copied beside the tests), saved values win after that, the active lists and the
 * saves read back, and an id the asset lacks gives defaults and saves nothing.
 */
using Core.DataObject;
using Core.Services;
using UnityEngine;

/// <summary>
/// Each test builds a fresh service and then checks both what the service returns and the
/// PlayerPrefs keys behind it, so reads and saves can be traced key by key.
/// </summary>
public class ServicesTest : FarmTest
{
    [Fact]
    public void FieldsSeedFromTheAssetListAndSaveProgress()
    {
        var service = new FieldServices();
        Assert.Empty(service.getIDFieldActive());
        Field field = service.getFieldById(3);
        Assert.Equal((3, false, 0, 0, false), (field.Id, field.Active, field.Idplant, field.Idstatusfield, field.Activeplant));
        Assert.Equal((10, 55, 20, 65), (field.Priceplant0, field.Priceplant9, field.Timeharvest0, field.Timeharvest9));
        // The -1 default tells an absent key apart from a stored zero, so reading 0 here proves
        // the earlier read wrote idplant3.
        Assert.Equal(0, PlayerPrefs.GetInt("idplant3", -1));
        // The active flag is kept as a string that bool.Parse reads as false, not as an int.
        Assert.False(bool.Parse(PlayerPrefs.GetString("active3")));

        // A value written straight to PlayerPrefs shows up on the next read, ahead of the asset's
        // own value.
        PlayerPrefs.SetInt("idstatusfield3", 2);
        Assert.Equal(2, service.getFieldById(3).Idstatusfield);

        service.SaveFieldActived(3, true, 4, 1, true);
        service.SaveFieldActived(7, true, 0, 0, false);
        service.SaveFieldActived(5, false, 2, 0, false);
        field = service.getFieldById(3);
        // Priceplant5 still reads 35 after the save, so saving progress leaves the asset's prices
        // as they were.
        Assert.Equal((true, 4, 1, true, 35), (field.Active, field.Idplant, field.Idstatusfield, field.Activeplant, field.Priceplant5));
        Assert.Equal(new[] { 3, 7 }, service.getIDFieldActive());

        // Id 99 is not in the asset, so the save writes no keys, the read gives a default Field
        // with Id 0, and the active list stays { 3, 7 }.
        service.SaveFieldActived(99, true, 4, 1, true);
        field = service.getFieldById(99);
        Assert.Equal((0, false, 0, 0), (field.Id, field.Active, field.Idplant, field.Priceplant0));
        Assert.False(PlayerPrefs.HasKey("active99") || PlayerPrefs.HasKey("idplant99"));
        Assert.Equal(new[] { 3, 7 }, service.getIDFieldActive());
    }

    [Fact]
    public void FactoriesSeedFromTheAssetListAndSaveBuildAndItems()
    {
        var service = new LandFactoryServices();
        Assert.Empty(service.getIdFactoryActive());
        Factory factory = service.getFactoryById(2);
        Assert.Equal((2, 0, false, 1, 0), (factory.Id, factory.Typefactory, factory.Actived, factory.Level, factory.StatesBuild));
        Assert.Equal((100, 500, 300, 200), (factory.Gold, factory.Gold4, factory.Wood4, factory.Water3));
        Assert.Equal((30, 90, 10, 30), (factory.Timeharvest, factory.Timeharvest4, factory.Timeharvestmax, factory.Timeharvestmax4));
        Assert.Equal((0, 0, 10, 300, 1000, 5, 20), (factory.Numberitems, factory.Numberitems4, factory.Numberitemsmax,
            factory.Goldupgrade, factory.Goldupgrade4, factory.Goldsell, factory.Goldsell4));
        // Keys are the field name followed by the id, so factory 2's level is "level2".
        Assert.Equal(1, PlayerPrefs.GetInt("level2"));
        Assert.Equal(30, PlayerPrefs.GetInt("timeharvest2"));

        PlayerPrefs.SetInt("level2", 3);
        PlayerPrefs.SetInt("timeharvest32", 5);
        // Level reads 3 from the pref set just above, not from this call; the arguments after the
        // id set Actived, Typefactory and StatesBuild.
        service.SaveFactoryActived(2, true, 3, 1);
        service.SaveVariableFactory(2, 6, 0, 0, 7, 0);
        // Factory 4 is saved inactive, so only 2 stays in the active list.
        service.SaveFactoryActived(4, false, 1, 1);
        factory = service.getFactoryById(2);
        Assert.Equal((true, 3, 1, 3, 5), (factory.Actived, factory.Typefactory, factory.StatesBuild, factory.Level, factory.Timeharvest3));
        Assert.Equal((6, 0, 7, 300), (factory.Numberitems, factory.Numberitems1, factory.Numberitems3, factory.Gold3));
        Assert.Equal(new[] { 2 }, service.getIdFactoryActive());

        // Id 50 is not in the asset, so neither save writes a key and the read gives a default
        // Factory.
        service.SaveFactoryActived(50, true, 3, 1);
        service.SaveVariableFactory(50, 6, 0, 0, 7, 0);
        factory = service.getFactoryById(50);
        Assert.Equal((0, false, 0, 0, 0), (factory.Id, factory.Actived, factory.Gold, factory.Numberitems, factory.Level));
        Assert.False(PlayerPrefs.HasKey("actived50") || PlayerPrefs.HasKey("numberitems50"));
        Assert.Equal(new[] { 2 }, service.getIdFactoryActive());
    }

    [Fact]
    public void StablesSeedFromTheAssetAndSavePets()
    {
        var service = new StableServices();
        Stable stable = service.getStableByID(1);
        Assert.Equal((1, false, false, 0, 0, 0), (stable.Id, stable.Active, stable.Activepet, stable.Idpet, stable.Numberpet, stable.Idstatusstable));
        Assert.Equal((50, 250, 60, 180), (stable.Pricepet0, stable.Pricepet4, stable.Timeharvest0, stable.Timeharvest4));
        // The -1 default proves that the first read wrote numberpet1 as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("numberpet1", -1));

        PlayerPrefs.SetInt("idpet1", 2);
        Assert.Equal(2, service.getStableByID(1).Idpet);

        service.SaveStableActived(1, true, true, 3, 4, 2);
        stable = service.getStableByID(1);
        Assert.Equal((true, true, 3, 4, 2, 150), (stable.Active, stable.Activepet, stable.Idstatusstable, stable.Idpet, stable.Numberpet, stable.Pricepet2));

        // Id 9 is not in the asset, so nothing is saved and the read returns defaults.
        service.SaveStableActived(9, true, true, 3, 4, 2);
        stable = service.getStableByID(9);
        Assert.Equal((0, false, 0, 0), (stable.Id, stable.Active, stable.Numberpet, stable.Pricepet0));
        Assert.False(PlayerPrefs.HasKey("activepet9") || PlayerPrefs.HasKey("numberpet9"));
    }
}
