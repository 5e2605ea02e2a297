/*
 * Drives a free-reward button whose cooldown is kept in PlayerPrefs under CollingDownTag as the
 * next allowed time. Start reads that time and turns CollingDownTime into seconds according to
 * _timeType. Update shows a green localized label once the time has passed and a red countdown
 * before that. A click while ready plays a video, and its callback FreeSuccess grants the coins,
 * starts the next cooldown and saves.
 */
using System;
using UnityEngine;

public class FreeCoinsCtrl : MonoBehaviour
{
    public string CollingDownTag = "FreeCD";

    public int CollingDownTime = 24;

    public UILabel FreeShow;

    public TimeType _timeType;

    private int CDSecends = 1000;

    private DateTime nextWatchDateTime;

    public static FreeCoinsCtrl instance;

    private void Start()
    {
        // With no stored value the next time is the current moment, so the button is ready as soon
        // as the clock moves on.
        nextWatchDateTime = DateTime.Parse(PlayerPrefs.GetString(CollingDownTag, DateTime.Now.ToString()));
        switch (_timeType)
        {
            case TimeType.Type_Day:
                // For example, 24 with Type_Hour gives 24*60*60 = 86400 seconds; Type_Second, the
                // first enum value, uses the count as it is.
                CDSecends = CollingDownTime * 60 * 60 * 24;
                break;
            case TimeType.Type_Hour:
                CDSecends = CollingDownTime * 60 * 60;
                break;
            case TimeType.Type_Minute:
                CDSecends = CollingDownTime * 60;
                break;
            default:
                CDSecends = CollingDownTime;
                break;
        }

        instance = this;
    }

    private void Update()
    {
        if (IsCoolingDownOver())
        {
            FreeShow.color = Color.green;
            FreeShow.text = LocalizationText.GetLocalizeTextByKey("BtnFree");
        }
        else
        {
            FreeShow.color = Color.red;
            FreeShow.text = GetCoolingDownTime();
        }
    }

    public void OnFreeBtnClick()
    {
        if (IsCoolingDownOver())
        {
            instance = this;
            CytarenSdk.PlayVideo(FreeSuccess);
        }
    }

    public void FreeSuccess()
    {
        PlayerDataManager.AddCoinsOne(7500);
        PlayerDataManager.AddConisTwo(50);
        SetLastWatchTime();
        PlayerDataManager.Save();
        CytarenSdk.showToast("+7500 " + LocalizationText.GetLocalizeTextByKey("Cash") + ", +50 " +
                           LocalizationText.GetLocalizeTextByKey("Gems") + "!");
    }

    public void SetLastWatchTime()
    {
        // Stores the end of the cooldown rather than the watch time, and Start reads it back on
        // the next launch.
        nextWatchDateTime = DateTime.Now.AddSeconds(CDSecends);
        PlayerPrefs.SetString(CollingDownTag, nextWatchDateTime.ToString());
    }

    public bool IsCoolingDownOver()
    {
        // Only a time strictly later than the stored one counts as over; an equal time does not.
        if (DateTime.Compare(DateTime.Now, nextWatchDateTime) > 0)
        {
            return true;
        }

        return false;
    }

    public string GetCoolingDownTime()
    {
        var timeSpan = nextWatchDateTime - DateTime.Now;
        // Whole days count in the hours, so 1 day 2 h shows 26:00:00.
        return $"{(int)timeSpan.TotalHours:D2}:{timeSpan.Minutes:D2}:{timeSpan.Seconds:D2}";
    }

    public enum TimeType
    {
        Type_Second,
        Type_Minute,
        Type_Hour,
        Type_Day
    }
}
