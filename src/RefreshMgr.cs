using System;
using UnityEngine;

/// <summary>
/// The shop's daily allowance of weapon trials, shared by every weapon: it refills at the first
/// call of each new day and is kept in PlayerPrefs.
/// </summary>
public class RefreshMgr
{
    private const int DailyTimes = 3;

    private const string DayKey = "refresh_day";

    private const string UsedKey = "refresh_used_times";

    public static readonly RefreshMgr Instance = new RefreshMgr();

    public int GetLeftRefreshTimes()
    {
        CheckNewDay();
        return Mathf.Max(0, DailyTimes - PlayerPrefs.GetInt(UsedKey, 0));
    }

    /// <summary>
    /// Spends one trial of today's allowance.
    /// </summary>
    public void RefreshTimes()
    {
        CheckNewDay();
        PlayerPrefs.SetInt(UsedKey, PlayerPrefs.GetInt(UsedKey, 0) + 1);
    }

    private void CheckNewDay()
    {
        string today = DateTime.Now.ToString("yyyyMMdd");
        if (PlayerPrefs.GetString(DayKey, string.Empty) != today)
        {
            PlayerPrefs.SetString(DayKey, today);
            PlayerPrefs.SetInt(UsedKey, 0);
        }
    }
}
