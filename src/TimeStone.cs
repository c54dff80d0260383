/*
 * Tracks a per-stone build timer across sessions by keeping a UTC start stamp in PlayerPrefs,
 * keyed by the StoneController's idType and idStone. When enabled, it seeds a zero stamp if none
 * exists, and LoadTime then compares that stamp with the current time to choose the growing or
 * finished sprite. If time is left, a coroutine counts it down once per second and, at zero, sets
 * the finished sprite, finishBuild and the controller's checkAdult. SaveTime overwrites the stamp
 * with the current time, which restarts the count.
 */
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

            // A zero stamp parses as day 0, so elapsed time is at least 86400 seconds (day 1 at
            // midnight), and the stone shows as finished unless timeEnd is larger.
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
        int second = currentTime.Second;
        string time = day + ":" + hour + ":" + minute + ":" + second;
        PlayerPrefs.SetString("timestone" + idType + "starttime" + idStone, time);
    }

    public void LoadTime()
    {
        string time = PlayerPrefs.GetString("timestone" + idType + "starttime" + idStone);
        int day = 1;
        int hour = 0;
        int minute = 0;
        int second = 0;
        // GetString with no default gives an empty string for a missing key, and in that case
        // neither the sprite nor the state changes.
        if (time.Equals(string.Empty)) return;
        string[] temp = time.Split(':');
        // If parsing fails or there are fewer than four parts, fields not yet parsed keep their
        // defaults (day 1, the rest 0).
        try
        {
            day = int.Parse(temp[0]);
            hour = int.Parse(temp[1]);
            minute = int.Parse(temp[2]);
            second = int.Parse(temp[3]);
        }
        catch (System.Exception)
        {

        }


        System.DateTime currentTime = System.DateTime.UtcNow;
        int day2 = currentTime.Day;
        int hour2 = currentTime.Hour;
        int minute2 = currentTime.Minute;
        int second2 = currentTime.Second;
        // Only the day of the month is stored, so month and year are ignored and a gap longer than
        // a month is lost.
        int time1 = day * 86400 + hour * 3600 + minute * 60 + second;
        int time2 = day2 * 86400 + hour2 * 3600 + minute2 * 60 + second2;
        int remaining = 0;
        if (finishBuild == false)
        {
            remaining = time2 - time1;
            // This handles a start in the previous month. For example, a start on day 31 at
            // 23:00:00 and now day 1 at 01:00:00 gives -2671200, plus 31 days (2678400) equals
            // 7200 seconds.
            if (remaining < 0)
            {
                System.DateTime previousMonth = currentTime.AddMonths(-1);
                remaining += System.DateTime.DaysInMonth(previousMonth.Year, previousMonth.Month) * 86400;
            }
        }
        else
        {
            // An already finished build is pushed past timeEnd so that the finished branch below
            // runs.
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
            // Each tick takes one second off; the finish flags are set in the same tick that
            // reaches zero.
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
