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
        SavedTime.Save("timefield" + idField + "product", 0);
    }

    public void LoadTime()
    {
        if (PlayerPrefs.GetString("timefield" + idField + "product").Equals(string.Empty)) return;
        int timeNow = finishBuild ? timeEnd + 10 : SavedTime.SecondsSince("timefield" + idField + "product");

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
        if (Guide.Instance.idStep == 4)
        {
            Guide.Instance.idStep = 5;
            Guide.Instance.StepGuide();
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
