/*
 * The start times that the field, stable and factory timers keep in PlayerPrefs, saved as TimeTree
 * saves its own (UTC day:hour:minute:second) and counted again on load, with a month's end carried
 * over as TimeStone does.
 */
using UnityEngine;
using System;

public static class SavedTime
{
    /// <summary>
    /// Saves the UTC time of the given number of seconds ago under key.
    /// </summary>
    public static void Save(string key, int secondsAgo)
    {
        DateTime timenow = DateTime.UtcNow.AddSeconds(-secondsAgo);
        string time = timenow.Day + ":" + timenow.Hour + ":" + timenow.Minute + ":" + timenow.Second;
        PlayerPrefs.SetString(key, time);
    }

    /// <summary>
    /// The seconds since the time saved under key.
    /// </summary>
    public static int SecondsSince(string key)
    {
        string[] temp = PlayerPrefs.GetString(key).Split(':');
        int day = 1, hour = 0, minute = 0, second = 0;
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
        int time = timenow.Day * 86400 + timenow.Hour * 3600 + timenow.Minute * 60 + timenow.Second - (day * 86400 + hour * 3600 + minute * 60 + second);
        // A start time late in the previous month reads as a later day number than today.
        if (time < 0)
        {
            DateTime previousMonth = timenow.AddMonths(-1);
            time += DateTime.DaysInMonth(previousMonth.Year, previousMonth.Month) * 86400;
        }
        return time;
    }
}
