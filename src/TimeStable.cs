/*
 * Times the pets in one stable. Buying pets saves the UTC start time under "timestable" + stable
 * id + "product"; the countdown runs once a second. When the time is up the stable becomes
 * harvestable (status 2), its harvest icon is shown and it is saved with its pets still in it.
 * On enable, a stable with a saved start time reloads its pet and harvest time, so the timer
 * keeps running across restarts.
 */
using UnityEngine;
using System.Collections;
using Core.Services;

public class TimeStable : Singleton<TimeStable>
{
    int idStable;
    StableServices stableServices;
    public bool finishBuild;
    public int timeEnd;
    public int idPet;
    public int timeRemaining;

    void OnEnable()
    {
        idStable = gameObject.GetComponent<StableManager>().idStable;
        stableServices = new StableServices();
        StartCoroutine(loadTimeAgain());
    }

    IEnumerator loadTimeAgain()
    {
        yield return new WaitForSeconds(0.2f);

        if (PlayerPrefs.HasKey("timestable" + idStable + "product"))
        {
            Stable stable = stableServices.getStableByID(idStable);
            idPet = stable.Idpet;
            switch (idPet)
            {
                case 0:
                    timeEnd = stable.Timeharvest0;
                    break;
                case 1:
                    timeEnd = stable.Timeharvest1;
                    break;
                case 2:
                    timeEnd = stable.Timeharvest2;
                    break;
                case 3:
                    timeEnd = stable.Timeharvest3;
                    break;
                case 4:
                    timeEnd = stable.Timeharvest4;
                    break;
            }
            LoadTime();
        }
    }

    public void SaveTime()
    {
        SavedTime.Save("timestable" + idStable + "product", 0);
    }

    public void LoadTime()
    {
        if (PlayerPrefs.GetString("timestable" + idStable + "product").Equals(string.Empty)) return;
        int timeNow = finishBuild ? timeEnd + 10 : SavedTime.SecondsSince("timestable" + idStable + "product");

        if (timeNow >= timeEnd)
        {
            FinishTime();
        }
        else
        {
            timeRemaining = timeEnd - timeNow;
            StartCoroutine(CountDownTimer());
        }
    }

    /// <summary>
    /// Shows the harvest icon and, the first time only, marks the stable harvestable and saves it
    /// with the pet count the StableManager holds.
    /// </summary>
    void FinishTime()
    {
        StableManager stableManager = gameObject.GetComponent<StableManager>();
        stableManager.itemHarvest.SetActive(true);
        if (finishBuild) return;
        finishBuild = true;
        stableManager.idStatusStable = 2;
        stableServices.SaveStableActived(idStable, true, true, stableManager.idStatusStable, idPet, stableManager.numberPet);
    }

    IEnumerator CountDownTimer()
    {
        while (timeRemaining > 0)
        {
            yield return new WaitForSeconds(1);
            timeRemaining--;
        }
        FinishTime();
    }
}
