/*
 * Times the crop on one field. Planting saves the UTC start time under "timefield" + field id +
 * "product"; the countdown runs once a second and shows the plant's young, growing and ripe
 * sprite on the field's first child by thirds of the harvest time. When the time is up the field
 * becomes harvestable (status 2) and is saved, and the tutorial moves on from step 4. On enable,
 * a field with a saved start time reloads its plant and harvest time, so a crop keeps growing
 * across restarts.
 */
using UnityEngine;
using System.Collections;
using System;
using Core.Services;

public class TimeField : Singleton<TimeField>
{
    int idField;
    FieldServices fieldServices;
    public bool finishBuild;
    public int timeEnd;
    public int idPlant;
    public int timeRemaining;
    /// <summary>
    /// Three sprites per plant: for plant p, p*3 is young, p*3+1 growing and p*3+2 ripe.
    /// </summary>
    public Sprite[] listSpriteStates;

    void OnEnable()
    {
        idField = gameObject.GetComponent<FieldManager>().idField;
        fieldServices = new FieldServices();
        StartCoroutine(loadTimeAgain());
    }

    IEnumerator loadTimeAgain()
    {
        yield return new WaitForSeconds(0.2f);

        if (PlayerPrefs.HasKey("timefield" + idField + "product"))
        {
            Field field = fieldServices.getFieldById(idField);
            idPlant = field.Idplant;
            switch (idPlant)
            {
                case 0:
                    timeEnd = field.Timeharvest0;
                    break;
                case 1:
                    timeEnd = field.Timeharvest1;
                    break;
                case 2:
                    timeEnd = field.Timeharvest2;
                    break;
                case 3:
                    timeEnd = field.Timeharvest3;
                    break;
                case 4:
                    timeEnd = field.Timeharvest4;
                    break;
                case 5:
                    timeEnd = field.Timeharvest5;
                    break;
                case 6:
                    timeEnd = field.Timeharvest6;
                    break;
                case 7:
                    timeEnd = field.Timeharvest7;
                    break;
                case 8:
                    timeEnd = field.Timeharvest8;
                    break;
                case 9:
                    timeEnd = field.Timeharvest9;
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
        PlayerPrefs.SetString("timefield" + idField + "product", time + "");
    }

    public void LoadTime()
    {
        string time = PlayerPrefs.GetString("timefield" + idField + "product");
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
            ShowState();
            StartCoroutine(CountDownTimer());
        }
    }

    void ShowState()
    {
        SpriteRenderer plant = gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>();
        if (timeRemaining > (timeEnd - timeEnd / 3))
        {
            plant.sprite = listSpriteStates[idPlant * 3];
        }
        else if (timeRemaining > (timeEnd - 2 * timeEnd / 3))
        {
            plant.sprite = listSpriteStates[idPlant * 3 + 1];
        }
        else
        {
            plant.sprite = listSpriteStates[idPlant * 3 + 2];
        }
    }

    /// <summary>
    /// Shows the ripe sprite and, the first time only, marks the field harvestable and saves it.
    /// </summary>
    void FinishTime()
    {
        gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listSpriteStates[idPlant * 3 + 2];
        if (finishBuild) return;
        finishBuild = true;
        FieldManager fieldManager = gameObject.GetComponent<FieldManager>();
        fieldManager.idStatusField = 2;
        fieldServices.SaveFieldActived(idField, true, idPlant, fieldManager.idStatusField, gameObject.transform.GetChild(0).gameObject.activeSelf);
        if (Singleton<Guide>.Instance.idStep == 4)
        {
            Singleton<Guide>.Instance.idStep = 5;
            Singleton<Guide>.Instance.StepGuide();
        }
    }

    IEnumerator CountDownTimer()
    {
        while (timeRemaining > 0)
        {
            yield return new WaitForSeconds(1);
            timeRemaining--;
            ShowState();
        }
        FinishTime();
    }
}
