/*
 * Tracks each tree's growth from a start time kept in PlayerPrefs and moves its SpriteRenderer
 * through four stage sprites as the remaining time falls. OnEnable reads the tree's ids from the
 * TreeController on the same object and, after a short delay, makes sure a stored start time
 * exists before calling LoadTime. LoadTime turns the stored and current UTC day-of-month, hour,
 * minute and second into elapsed seconds. It then either marks the tree adult or starts
 * CountDownTimer to tick the rest down.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

public class TimeTree : Singleton<TimeTree>
{
    int idTree;
    int idType;
    public bool finishBuild;
    /// <summary>
    /// timeEnd is the growth duration in seconds. listSpriteStates needs at least four entries, and
    /// index 3 is the grown sprite.
    /// </summary>
    public int timeEnd;
    public int timeRemaining;
    public int second;
    public Sprite[] listSpriteStates;

    void OnEnable()
    {
        idTree = gameObject.GetComponent<TreeController>().idTree;
        idType = gameObject.GetComponent<TreeController>().idType;
        StartCoroutine(loadTimeAgain());
    }

    IEnumerator loadTimeAgain()
    {
        yield return new WaitForSeconds(0.2f);

        // "a" marks a missing key, which is replaced by 0:0:0:0. LoadTime reads that as day 0, so
        // elapsed time equals the current day of the month in seconds (at least 86400), and any
        // timeEnd below that shows the tree grown at once.
        if (PlayerPrefs.GetString("timetree" + idType + "starttime" + idTree, "a") == "a")
        {
            PlayerPrefs.SetString("timetree" + idType + "starttime" + idTree, 0 + ":" + 0 + ":" + 0 + ":" + 0);
            LoadTime();
        }
        else
        {
            LoadTime();
        }
    }

    public void SaveTime()
    {
        // Only the day of the month is kept, not the month or year, e.g. "14:9:5:30".
        DateTime timenow1 = DateTime.UtcNow;
        int day = timenow1.Day;
        int hour = timenow1.Hour;
        int minute = timenow1.Minute;
        int second = timenow1.Second;
        string time = day + ":" + hour + ":" + minute + ":" + second;
        PlayerPrefs.SetString("timetree" + idType + "starttime" + idTree, time + "");
    }

    public void LoadTime()
    {
        string time = PlayerPrefs.GetString("timetree" + idType + "starttime" + idTree);
        // An empty string skips the whole calculation. If parsing throws, the parts parsed before
        // the failure are kept and the rest keep these defaults.
        int day = 1, hour = 0, minute = 0, second = 0;
        if (time.Equals(string.Empty))
        { }
        else
        {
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

            // Example of the month wrap: stored 31:23:59:50 and now 1:0:0:10 after a 31-day month
            // gives 86410 - 2764790 = -2678380. Adding 31 × 86400 = 2678400 gives 20 seconds.
            int secondBefore = day * 86400 + hour * 3600 + minute * 60 + second;
            int secondNow = day1 * 86400 + hour1 * 3600 + minute1 * 60 + second1;


            int timeNow = 0;
            if (!finishBuild)
            {
                timeNow = secondNow - secondBefore;
                if (timeNow < 0)
                {
                    DateTime previousMonth = timenow.AddMonths(-1);
                    timeNow += DateTime.DaysInMonth(previousMonth.Year, previousMonth.Month) * 86400;
                }
            }
            else
            {
                // A tree already marked finished is treated as grown whatever the clock says.
                timeNow = timeEnd + 10;
            }

            if (timeNow >= timeEnd)
            {
                GetComponent<SpriteRenderer>().sprite = listSpriteStates[3];
                finishBuild = true;
                gameObject.GetComponent<TreeController>().checkAdult = true;
            }

            else
            {

                timeRemaining = timeEnd - timeNow;

                // With timeEnd 90, sprite 0 shows above 60 seconds remaining, sprite 1 below 60,
                // and sprite 2 below 30. At exactly 60 or 30 no test matches and the sprite stays
                // as it was. Integer division applies, so timeEnd 100 gives bounds of 67 and 34.
                if (timeRemaining > (timeEnd - timeEnd / 3))
                {
                    GetComponent<SpriteRenderer>().sprite = listSpriteStates[0];
                }

                if ((timeRemaining < (timeEnd- timeEnd/3)) && timeEnd > 2*timeEnd/3)
                {
                    GetComponent<SpriteRenderer>().sprite = listSpriteStates[1];
                }
                
                if((timeRemaining < (timeEnd - 2*timeEnd/3))&& timeRemaining>0)
                {
                    GetComponent<SpriteRenderer>().sprite = listSpriteStates[2];
                }

                if (timeRemaining <= 0)
                {
                    GetComponent<SpriteRenderer>().sprite = listSpriteStates[3];
                    finishBuild = true;
                    gameObject.GetComponent<TreeController>().checkAdult = true;
                }
                // A countdown is started each time LoadTime reaches this branch.
                StartCoroutine(CountDownTimer());
            }

        }
    }


    IEnumerator CountDownTimer()
    {
        // Ticks once a second and repeats the same stage tests as LoadTime.
        while (timeRemaining > 0)
        {
            yield return new WaitForSeconds(1);
            timeRemaining--;
            if (timeRemaining > (timeEnd - timeEnd / 3))
            {
                GetComponent<SpriteRenderer>().sprite = listSpriteStates[0];
            }

            if ((timeRemaining < (timeEnd - timeEnd / 3)) && timeEnd > 2 * timeEnd / 3)
            {
                GetComponent<SpriteRenderer>().sprite = listSpriteStates[1];
            }

            if ((timeRemaining < (timeEnd - 2 * timeEnd / 3)) && timeRemaining > 0)
            {
                GetComponent<SpriteRenderer>().sprite = listSpriteStates[2];
            }

            if (timeRemaining <= 0)
            {
                GetComponent<SpriteRenderer>().sprite = listSpriteStates[3];
                finishBuild = true;
                gameObject.GetComponent<TreeController>().checkAdult = true;
            }
        }
        if (timeRemaining == 0)
        {
            finishBuild = true;
            gameObject.GetComponent<TreeController>().checkAdult = true;
        }
    }
}
