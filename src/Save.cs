/*
 * Copies the numeric state of the stats, store, level and home managers to and from PlayerPrefs,
 * with one int key per field. Each key is the manager's name followed by the field name. Start
 * caches the four singletons, so the Save and Load methods rely on Start having run first; before
 * that the cached fields are null. Each Load method must read exactly the keys its Save
 * counterpart writes, because a key spelled differently on one side falls back to the default
 * value.
 */
using UnityEngine;

public class Save : Singleton<Save>
{
    /// <summary>
    /// These are filled in Start and used by every Save and Load method.
    /// </summary>
    StatsManager statsManager;
    StoreManager storeManager;
    LevelManager levelManager;
    HomeManager homeManager;
    void Start()
    {
        statsManager = StatsManager.Instance;
        storeManager = StoreManager.Instance;
        levelManager = LevelManager.Instance;
        homeManager = HomeManager.Instance;
    }

    public void SaveStats()
    {
        // Current totals and their Max fields are written as they are; nothing here clamps a total
        // to its Max.
        PlayerPrefs.SetInt("statsManagernumberStar", statsManager.numberStar);
        PlayerPrefs.SetInt("statsManagernumberGold", statsManager.numberGold);
        PlayerPrefs.SetInt("statsManagernumberWood", statsManager.numberWood);
        PlayerPrefs.SetInt("statsManagernumberStone", statsManager.numberStone);
        PlayerPrefs.SetInt("statsManagernumberWater", statsManager.numberWater);
        PlayerPrefs.SetInt("statsManagernumberOil", statsManager.numberOil);
        PlayerPrefs.SetInt("statsManagernumberStarUp", statsManager.numberStarUp);
        PlayerPrefs.SetInt("statsManagernumberWoodMax", statsManager.numberWoodMax);
        PlayerPrefs.SetInt("statsManagernumberStoneMax", statsManager.numberStoneMax);
        PlayerPrefs.SetInt("statsManagernumberWaterMax", statsManager.numberWaterMax);
    }

    public void SaveStore()
    {
        // Crops come first, then animal goods, fruit and tools. Keys keep the field spellings as
        // they stand, such as Pumpskin, and LoadStore reads the same strings.
        PlayerPrefs.SetInt("storeManagernumberRice", storeManager.numberRice);
        PlayerPrefs.SetInt("storeManagernumberPotato", storeManager.numberPotato);
        PlayerPrefs.SetInt("storeManagernumberCorn", storeManager.numberCorn);
        PlayerPrefs.SetInt("storeManagernumberTomato", storeManager.numberTomato);
        PlayerPrefs.SetInt("storeManagernumberPea", storeManager.numberPea);
        PlayerPrefs.SetInt("storeManagernumberEggplant", storeManager.numberEggplant);
        PlayerPrefs.SetInt("storeManagernumberPumpskin", storeManager.numberPumpskin);
        PlayerPrefs.SetInt("storeManagernumberStrawberry", storeManager.numberStrawberry);
        PlayerPrefs.SetInt("storeManagernumberWatermelon", storeManager.numberWatermelon);
        PlayerPrefs.SetInt("storeManagernumberCane", storeManager.numberCane);

        PlayerPrefs.SetInt("storeManagernumberEgg", storeManager.numberEgg);
        PlayerPrefs.SetInt("storeManagernumberBeef", storeManager.numberBeef);
        PlayerPrefs.SetInt("storeManagernumberRabbitMeat", storeManager.numberRabbitMeat);
        PlayerPrefs.SetInt("storeManagernumberSheepMilk", storeManager.numberSheepMilk);
        PlayerPrefs.SetInt("storeManagernumberPork", storeManager.numberPork);

        PlayerPrefs.SetInt("storeManagernumberFruit0", storeManager.numberFruit0);
        PlayerPrefs.SetInt("storeManagernumberFruit1", storeManager.numberFruit1);
        PlayerPrefs.SetInt("storeManagernumberFruit2", storeManager.numberFruit2);

        
        // Tool counts. TreeController reads numberAxe, numberSaw and numberBasket to decide
        // whether a harvest button does anything.
        PlayerPrefs.SetInt("storeManagernumberAxe", storeManager.numberAxe);
        PlayerPrefs.SetInt("storeManagernumberExplosives", storeManager.numberExplosives);
        PlayerPrefs.SetInt("storeManagernumberBasket", storeManager.numberBasket);
        PlayerPrefs.SetInt("storeManagernumberSaw", storeManager.numberSaw);
    }

    public void SaveLevel()
    {
        // The level and the home level are stored together so LoadLevel restores them as a pair.
        PlayerPrefs.SetInt("levelManagernumberLevel", levelManager.numberLevel);
        PlayerPrefs.SetInt("homeManagernumberLevelHome", homeManager.numberLevelHome);
    }

    public void LoadStats()
    {
        // The second argument is returned only when the key has never been written. A new player
        // therefore starts with 350 gold, 450 wood, stone and water, caps of 500 and a StarUp
        // value of 100, while star and oil start at 0.
        statsManager.numberStar = PlayerPrefs.GetInt("statsManagernumberStar", 0);
        statsManager.numberGold = PlayerPrefs.GetInt("statsManagernumberGold", 350);
        statsManager.numberWood = PlayerPrefs.GetInt("statsManagernumberWood",450);
        statsManager.numberStone = PlayerPrefs.GetInt("statsManagernumberStone", 450);
        statsManager.numberWater = PlayerPrefs.GetInt("statsManagernumberWater",450);
        statsManager.numberOil = PlayerPrefs.GetInt("statsManagernumberOil", 0);
        
        statsManager.numberStarUp = PlayerPrefs.GetInt("statsManagernumberStarUp", 100);
        statsManager.numberWoodMax = PlayerPrefs.GetInt("statsManagernumberWoodMax", 500);
        statsManager.numberStoneMax = PlayerPrefs.GetInt("statsManagernumberStoneMax", 500);
        statsManager.numberWaterMax = PlayerPrefs.GetInt("statsManagernumberWaterMax", 500);
    }

    public void LoadStore()
    {
        // GetInt without a default returns 0 for an absent key, so every store count starts at 0
        // on a first run.
        storeManager.numberRice = PlayerPrefs.GetInt("storeManagernumberRice");
        storeManager.numberPotato = PlayerPrefs.GetInt("storeManagernumberPotato");
        storeManager.numberCorn = PlayerPrefs.GetInt("storeManagernumberCorn");
        storeManager.numberTomato = PlayerPrefs.GetInt("storeManagernumberTomato");
        storeManager.numberPea = PlayerPrefs.GetInt("storeManagernumberPea");
        storeManager.numberEggplant = PlayerPrefs.GetInt("storeManagernumberEggplant");
        storeManager.numberPumpskin = PlayerPrefs.GetInt("storeManagernumberPumpskin");
        storeManager.numberStrawberry = PlayerPrefs.GetInt("storeManagernumberStrawberry");
        storeManager.numberWatermelon = PlayerPrefs.GetInt("storeManagernumberWatermelon");

        storeManager.numberCane = PlayerPrefs.GetInt("storeManagernumberCane");

        storeManager.numberEgg = PlayerPrefs.GetInt("storeManagernumberEgg");
        storeManager.numberBeef = PlayerPrefs.GetInt("storeManagernumberBeef");
        storeManager.numberRabbitMeat = PlayerPrefs.GetInt("storeManagernumberRabbitMeat");
        storeManager.numberSheepMilk = PlayerPrefs.GetInt("storeManagernumberSheepMilk");
        storeManager.numberPork = PlayerPrefs.GetInt("storeManagernumberPork");

        storeManager.numberFruit0 = PlayerPrefs.GetInt("storeManagernumberFruit0");
        storeManager.numberFruit1 = PlayerPrefs.GetInt("storeManagernumberFruit1");
        storeManager.numberFruit2 = PlayerPrefs.GetInt("storeManagernumberFruit2");

        storeManager.numberAxe = PlayerPrefs.GetInt("storeManagernumberAxe");
        storeManager.numberExplosives = PlayerPrefs.GetInt("storeManagernumberExplosives");
        storeManager.numberBasket = PlayerPrefs.GetInt("storeManagernumberBasket");
        storeManager.numberSaw = PlayerPrefs.GetInt("storeManagernumberSaw");
        
    }

    public void LoadLevel()
    {
        // Both default to 1. TreeController gates the saw at level 12 and the basket at level 11,
        // so neither is usable at the start.
        levelManager.numberLevel = PlayerPrefs.GetInt("levelManagernumberLevel", 1);
        homeManager.numberLevelHome = PlayerPrefs.GetInt("homeManagernumberLevelHome",1);
    }
}
