/*
 * Times the pets in one stable. Buying pets saves the UTC start time under "timestable" + stable
 * id + "product"; the countdown runs once a second. When the time is up the stable becomes
 * harvestable (status 2), its harvest icon is shown and it is saved with its pets still in it.
 * On enable, a stable with a saved start time reloads its pet and harvest time, so the timer
 * keeps running across restarts.
 */
using UnityEngine;
using System.Collections;
using System;
using Core.Sercives;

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
        DateTime timenow1 = DateTime.UtcNow;
        int day = timenow1.Day;
        int hour = timenow1.Hour;
        int minute = timenow1.Minute;
        int second = timenow1.Second;
        string time = day + ":" + hour + ":" + minute + ":" + second;
        PlayerPrefs.SetString("timestable" + idStable + "product", time + "");
    }

    public void LoadTime()
    {
        string time = PlayerPrefs.GetString("timestable" + idStable + "product");
        int day = 1, hour = 0, minute = 0, second = 0;
        if (time.Equals(string.Empty)) return;
        string[] temp = time.Split(':');

        try
        {
            day = int.Parse(temp[0]);
            hour = int.Parse(temp[1]);
            minute = int.Parse(temp[2]);
            second = int.Parse(temp[3]);
        }
        catch (Exception)
        { }

        DateTime timenow = DateTime.UtcNow;
        int day1 = timenow.Day;
        int hour1 = timenow.Hour;
        int minute1 = timenow.Minute;
        int second1 = timenow.Second;

        int secondBefore = day * 86400 + hour * 3600 + minute * 60 + second;
        int secondNow = day1 * 86400 + hour1 * 3600 + minute1 * 60 + second1;

        int timeNow = 0;
        if (!finishBuild)
        {
            timeNow = secondNow - secondBefore;
            // A start time late in the previous month reads as a later day number than today.
            if (timeNow < 0)
            {
                DateTime previousMonth = timenow.AddMonths(-1);
                timeNow += DateTime.DaysInMonth(previousMonth.Year, previousMonth.Month) * 86400;
            }
        }
        else
        {
            timeNow = timeEnd + 10;
        }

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
