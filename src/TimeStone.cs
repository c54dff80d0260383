using UnityEngine;
using System.Collections;

public class TimeStone : Singleton<TimeStone>
{


    private int idStone;
    private int idType;
    public bool finishBuild;
    public int timeEnd;
    public int timeRemaining;
    public int second;
    public Sprite[] listSpriteStates;

    private void OnEnable()
    {
        idStone = gameObject.GetComponent<StoneController>().idStone;
        idType = gameObject.GetComponent<StoneController>().idType;
        StartCoroutine(loadTimeAgain());
    }

    IEnumerator loadTimeAgain()
    {
        yield return new WaitForSeconds(0.2f);
        if (PlayerPrefs.GetString("timestone" + idType + "starttime" + idStone, "a") == "a")
        {

            PlayerPrefs.SetString("timestone" + idType + "starttime" + idStone, 0 + ":" + 0 + ":" + 0 + ":" + 0);
            LoadTime();
        }
        else
        {
            LoadTime();
        }
    }

    public void SaveTime()
    {
        System.DateTime currentTime = System.DateTime.UtcNow;
        int day = currentTime.Day;
        int hour = currentTime.Hour;
        int minute = currentTime.Minute;
        int sencond = currentTime.Second;
        string temple = day + ":" + hour + ":" + minute + ":" + sencond;
        PlayerPrefs.SetString("timestone" + idType + "starttime" + idStone, temple);
    }

    public void LoadTime()
    {
        string temple = PlayerPrefs.GetString("timestone" + idType + "starttime" + idStone);
        int day = 1;
        int hour = 0;
        int miunte = 0;
        int sencond = 0;
        if (temple.Equals(string.Empty)) return;
        string[] temple1 = temple.Split(':');
        try
        {
            day = int.Parse(temple1[0]);
            hour = int.Parse(temple1[1]);
            miunte = int.Parse(temple1[2]);
            sencond = int.Parse(temple1[3]);
        }
        catch (System.Exception)
        {

        }


        System.DateTime currentTime = System.DateTime.UtcNow;
        int day2 = currentTime.Day;
        int hour2 = currentTime.Hour;
        int minute2 = currentTime.Minute;
        int sencond2 = currentTime.Second;
        int time1 = day * 86400 + hour * 3600 + miunte * 60 + sencond;
        int time2 = day2 * 86400 + hour2 * 3600 + minute2 * 60 + sencond2;
        int remaining = 0;
        if (finishBuild == false)
        {
            remaining = time2 - time1;
            if (remaining < 0)
            {
                System.DateTime previousMonth = currentTime.AddMonths(-1);
                remaining += System.DateTime.DaysInMonth(previousMonth.Year, previousMonth.Month) * 86400;
            }
        }
        else
        {
            remaining = timeEnd + 10;
        }

        if (remaining >= timeEnd)
        {
            GetComponent<SpriteRenderer>().sprite = listSpriteStates[1];
            finishBuild = true;
            gameObject.GetComponent<StoneController>().checkAdult = true;
        }
        else
        {
            timeRemaining = timeEnd - remaining;
            if (timeRemaining > 0)
            {
                GetComponent<SpriteRenderer>().sprite = listSpriteStates[0];

            }
            else if (timeRemaining <= 0)
            {
                GetComponent<SpriteRenderer>().sprite = listSpriteStates[1];
                finishBuild = true;
                gameObject.GetComponent<StoneController>().checkAdult = true;

            }
            StartCoroutine(CountDownTimer());
        }




    }

    IEnumerator CountDownTimer()
    {

        while (timeRemaining > 0)
        {
            yield return new WaitForSeconds(1f);
            timeRemaining--;
            if (timeRemaining > 0)
            {
                GetComponent<SpriteRenderer>().sprite = listSpriteStates[0];
            }
            else if (timeRemaining <= 0)
            {
                GetComponent<SpriteRenderer>().sprite = listSpriteStates[1];
                finishBuild = true;
                gameObject.GetComponent<StoneController>().checkAdult = true;
            }
        }
        if (timeRemaining == 0)
        {
            finishBuild = true;
            gameObject.GetComponent<StoneController>().checkAdult = true;
        }
    }
}
