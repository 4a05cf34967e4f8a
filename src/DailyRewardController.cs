/*
 * Runs a seven-day reward cycle stored in PlayerPrefs. The "dailyReward" flag marks a claimable
 * reward, the day/month/year keys hold the date of the last claim, and "currentDayReward" holds
 * the next slot, from 1 to 7. Awake seeds missing keys, raises the flag when today is later than
 * the stored date, and enables the matching day button. ButtonRewardClick pays the coins through
 * GetDailyReward, which clears the flag, advances the slot and stamps today's date. The slot
 * advances once per claim, not once per calendar day, so skipped days do not reset the cycle.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DailyRewardController : MonoBehaviour
{
    private int maxDayReward = 7;
    public static DailyRewardController instance;
    public int currentDayReward;
    public Text receiveCoinText;
    public GameObject receivePanel;
    public GameObject scrollRewardPanel;
    public Button[] dayButtons;
    // Use this for initialization
    void Awake()
    {
        instance = this;

        // Seeding the stored date as 1/1/1990 makes CheckDailyReward return true on the first
        // launch, so a new player can claim at once.
        if (PlayerPrefs.HasKey("dailyReward") == false)
        {
            PlayerPrefs.SetInt("dailyReward", 1);
        }
        if (PlayerPrefs.HasKey("day") == false)
        {
            PlayerPrefs.SetInt("day", 1);
        }
        if (PlayerPrefs.HasKey("month") == false)
        {
            PlayerPrefs.SetInt("month", 1);
        }
        if (PlayerPrefs.HasKey("year") == false)
        {
            PlayerPrefs.SetInt("year", 1990);
        }

        if (PlayerPrefs.HasKey("currentDayReward") == false)
        {
            PlayerPrefs.SetInt("currentDayReward", 1);
        }

        currentDayReward = PlayerPrefs.GetInt("currentDayReward");

        // Only ever raises the flag here. Clearing it is left to GetDailyReward, so a claim
        // already made today stays cleared when the scene reloads.
        if (CheckDailyReward() == true)
        {
            SetDailyReward();
        }
        SetUpDayButtons();
    }

    public void UpdateTime()
    {
        SetTime(DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year);
    }

    public bool CanGetReward()
    {
        int dailyReward = PlayerPrefs.GetInt("dailyReward");
        if (dailyReward == 0)
        {
            return false;
        }
        return true;
    }
    public void GetDailyReward()
    {
        DataScript.Instance.AddRewardCoin(GetDailyRewardCoin(currentDayReward));
        // Wraps 1..7 around: slot 3 becomes (3 % 7) + 1 = 4, and slot 7 becomes (7 % 7) + 1 = 1.
        currentDayReward = (currentDayReward % maxDayReward) + 1;

        PlayerPrefs.SetInt("currentDayReward", currentDayReward);

        PlayerPrefs.SetInt("dailyReward", 0);
        PlayerPrefs.Save();

        // Stamping today's date makes CheckDailyReward false until the calendar date moves past
        // it.
        UpdateTime();
    }

    /// <summary>
    /// Compares the stored date with today field by field, year first, then month, then day, and
    /// returns true only when the stored date is strictly earlier. For example, stored 30/12/2023
    /// against today 2/1/2024 is true because of the year, and the same day gives false.
    /// </summary>
    public bool CheckDailyReward()
    {

        int currentYear = DateTime.Now.Year;
        int currentMonth = DateTime.Now.Month;
        int currentDay = DateTime.Now.Day;

        if (GetYear() < currentYear)
        {
            return true;
        }
        else if (GetYear() == currentYear)
        {
            if (GetMonth() < currentMonth)
            {
                return true;
            }
            else if (GetMonth() == currentMonth)
            {
                if (GetDay() < currentDay)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void SetDailyReward()
    {
        PlayerPrefs.SetInt("dailyReward", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Maps a slot from 1 to 7 onto its coin amount. Any other value pays 0.
    /// </summary>
    public int GetDailyRewardCoin(int day)
    {
        switch (day)
        {
            case 1: return 100;
            case 2: return 300;
            case 3: return 500;
            case 4: return 800;
            case 5: return 1000;
            case 6: return 1200;
            case 7: return 1500;
            default: return 0;
        }
    }

    public int GetDay()
    {
        return PlayerPrefs.GetInt("day");
    }

    public void SetDay(int day)
    {
        PlayerPrefs.SetInt("day", day);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each setter saves on its own, so three PlayerPrefs.Save calls happen per stamp.
    /// </summary>
    public void SetTime(int day, int month, int year)
    {
        SetDay(day);
        SetMonth(month);
        SetYear(year);
    }
    public int GetMonth()
    {
        return PlayerPrefs.GetInt("month");
    }

    public void SetMonth(int month)
    {
        PlayerPrefs.SetInt("month", month);
        PlayerPrefs.Save();
    }

    public int GetYear()
    {
        return PlayerPrefs.GetInt("year");
    }
    public void SetYear(int year)
    {
        PlayerPrefs.SetInt("year", year);
        PlayerPrefs.Save();
    }

    public void ButtonRewardClick(int numDay)
    {
        SoundManager.Instance.MakeUnlockSound();
        // The amount is read before GetDailyReward advances currentDayReward, so the text shows
        // the coins actually granted for this slot.
        int coin = GetDailyRewardCoin(currentDayReward);
        receiveCoinText.text = "You've got " + coin + " coins";
        GetDailyReward();
        receivePanel.SetActive(true);
        scrollRewardPanel.SetActive(false);
    }

    public void HideReceivePanel()
    {
        receivePanel.SetActive(false);
    }

    private void SetUpDayButtons()
    {
        // Slot n maps to index n - 1, so dayButtons needs at least seven entries, and each must
        // have an Animator.
        dayButtons[currentDayReward - 1].interactable = true;
        dayButtons[currentDayReward - 1].GetComponent<Animator>().enabled = true;
    }
}
