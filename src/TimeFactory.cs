/*
 * Times the factory on one land plot. A build saves its UTC start under "timefactory" + land id +
 * "build"; when the factory type's construction time has passed, the plot is saved and shown in
 * build state 2. A built factory makes one item every Timeharvestmax seconds, up to the plot's
 * numberItemMax, counted from a start saved under "timefactory" + land id + "product" and restarted
 * at each item and harvest. On enable the saved times are counted again, so building and
 * production go on across restarts. Item counts are kept with the land-factory service.
 */
using UnityEngine;
using System.Collections;
using Core.Services;
using Core.DataObject;

public class TimeFactory : Singleton<TimeFactory>
{
    int idLand;
    LandManager landManager;
    LandFactoryServices factorySV;
    public int timeRemaining;

    void OnEnable()
    {
        landManager = gameObject.GetComponent<LandManager>();
        idLand = landManager.idLand;
        factorySV = new LandFactoryServices();
        StartCoroutine(loadTimeAgain());
    }

    IEnumerator loadTimeAgain()
    {
        yield return new WaitForSeconds(0.2f);
        LoadTime();
        while (true)
        {
            yield return new WaitForSeconds(1);
            timeRemaining--;
            if (timeRemaining <= 0)
            {
                if (landManager.idStatesBuild == 1 && PlayerPrefs.HasKey("timefactory" + idLand + "build"))
                {
                    FinishBuild();
                }
                else if (landManager.idStatesBuild >= 2)
                {
                    int number = LoadNumberItem();
                    if (number < landManager.numberItemMax)
                    {
                        SaveNumberItem(number + 1);
                    }
                    SaveTime("product", 0);
                    timeRemaining = landManager.timeHarvestMax;
                }
            }
        }
    }

    /// <summary>
    /// Saves the UTC time of the given number of seconds ago as the start of step "build" or
    /// "product".
    /// </summary>
    public void SaveTime(string step, int second)
    {
        SavedTime.Save("timefactory" + idLand + step, second);
    }

    public void LoadTime()
    {
        if (landManager.idStatesBuild == 1 && PlayerPrefs.HasKey("timefactory" + idLand + "build"))
        {
            timeRemaining = landManager.timeHarvest - SavedTime.SecondsSince("timefactory" + idLand + "build");
        }
        else if (landManager.idStatesBuild >= 2)
        {
            if (!PlayerPrefs.HasKey("timefactory" + idLand + "product"))
            {
                SaveTime("product", 0);
            }
            int time = SavedTime.SecondsSince("timefactory" + idLand + "product");
            int number = LoadNumberItem() + time / landManager.timeHarvestMax;
            if (number > landManager.numberItemMax)
            {
                number = landManager.numberItemMax;
            }
            SaveNumberItem(number);
            SaveTime("product", time % landManager.timeHarvestMax);
            timeRemaining = landManager.timeHarvestMax - time % landManager.timeHarvestMax;
        }
    }

    void FinishBuild()
    {
        // Production starts when the construction ended, which may be before this call.
        SaveTime("product", -timeRemaining);
        PlayerPrefs.DeleteKey("timefactory" + idLand + "build");
        landManager.idStatesBuild = 2;
        factorySV.SaveFactoryActived(idLand, true, landManager.idFactory, 2);
        FarmManager.Instance.ActiveFactory(idLand);
        landManager.LoadData();
        LoadTime();
    }

    public int LoadNumberItem()
    {
        Factory factory = factorySV.getFactoryById(idLand);
        int number = 0;
        switch (landManager.idFactory)
        {
            case 0:
                number = factory.Numberitems;
                break;
            case 1:
                number = factory.Numberitems1;
                break;
            case 2:
                number = factory.Numberitems2;
                break;
            case 3:
                number = factory.Numberitems3;
                break;
            case 4:
                number = factory.Numberitems4;
                break;
        }
        return number;
    }

    /// <summary>
    /// Saves the item count of this plot's factory type, keeping the counts of the other types,
    /// and sets the plot's numberItem to it.
    /// </summary>
    public void SaveNumberItem(int value)
    {
        Factory factory = factorySV.getFactoryById(idLand);
        switch (landManager.idFactory)
        {
            case 0:
                factory.Numberitems = value;
                break;
            case 1:
                factory.Numberitems1 = value;
                break;
            case 2:
                factory.Numberitems2 = value;
                break;
            case 3:
                factory.Numberitems3 = value;
                break;
            case 4:
                factory.Numberitems4 = value;
                break;
        }
        factorySV.SaveVariableFactory(idLand, factory.Numberitems, factory.Numberitems1, factory.Numberitems2, factory.Numberitems3, factory.Numberitems4);
        landManager.numberItem = value;
    }
}
