/*
 * Decides at Start whether to offer the daily bonus, and records collected rewards in PlayerPrefs.
 * The "HasLogin" key is written only when a reward is collected, so until then each launch offers
 * it. Later, the popup shows only once more than 24 hours have passed since "LoginDayTime". The
 * day index "CurrentGiftCollected" runs from 0 to 6 and wraps back to 0.
 */
using UnityEngine;
using System;

public class CheckDailyBonuns : MonoBehaviour
{
    public GameObject DailyBonus;
    DailyBonusUiController refDailyBonusUIController;

    private void Start()
    {
        DateTime presenttime = DateTime.Now;

        if (!PlayerPrefs.HasKey("HasLogin"))
        {
            print("user has login first time");
            // Stored as text in the default DateTime format and parsed back with
            // Convert.ToDateTime on later launches.
            PlayerPrefs.SetString("LoginDayTime", presenttime.ToString());
            print("use is login first time . give reward");
            // Both calls are delayed one second; ShowRewardButton works through the popup's
            // controller, which is found through the DailyBonus object.
            Invoke("ShowDailyBonusPopUp", 1.0f);
            Invoke("ShowRewardButton", 1.0f);
        }
        else
        {
            print("pprevious time is :  " + Convert.ToDateTime(PlayerPrefs.GetString("LoginDayTime")));

            TimeSpan difference = presenttime - Convert.ToDateTime(PlayerPrefs.GetString("LoginDayTime"));

            print("time difference is : " + difference.Hours + " dfsd" + difference.TotalHours + "days : " + difference.TotalDays);
            // Example: a gap of 25 hours gives TotalHours 25, so the popup is scheduled; a gap of
            // 23 hours shows nothing.
            if (difference.TotalHours > 24 || difference.TotalDays > 1)
            {
                print("it is login after 24 hours");
                Invoke("ShowDailyBonusPopUp", 1.0f);
                Invoke("ShowRewardButton", 1.0f);

            }
        }
    }



    void Awake()
    {
        // DailyBonus must carry a DailyBonusUiController, or ShowRewardButton silently does
        // nothing.
        refDailyBonusUIController = DailyBonus.GetComponent<DailyBonusUiController>();
    }
    public void ShowDailyBonusPopUp()
    {
        DailyBonus.SetActive(true);
    }
    public void ShowRewardButton()
    {
        if (refDailyBonusUIController != null)
        {
            refDailyBonusUIController.ActiveRewardImage();
        }

    }

    public int CurrentGiftStatus()
    {
        int value = PlayerPrefs.GetInt("CurrentGiftCollected", 0);
        print("current gift status is : " + value);
        return value;
    }

    /// <summary>
    /// Marks the first login as done, advances the day index, adds the cash through the main menu
    /// (which must exist), and restarts the 24-hour wait.
    /// </summary>
    public void RewardCollected(int reward)
    {
        PlayerPrefs.SetInt("HasLogin", 0);
        int value = PlayerPrefs.GetInt("CurrentGiftCollected", 0);
        PlayerPrefs.SetInt("CurrentGiftCollected", value + 1);
        int total = MainMenuController.Instance.mainMenuManager.GetTotalCashCount();
        print("cash before addition is : " + total);
        MainMenuController.Instance.mainMenuManager.addCash(reward);

        // value is read before the increment, so collecting day 7 (value 6) stores 7 and then
        // resets it to 0.
        if (value >= 6) // After 7 days DailyBonus reward again start from day 1;
        {
            PlayerPrefs.SetInt("CurrentGiftCollected", 0);
        }
        ResetTime();
    }

    public void ResetTime()
    {
        DateTime presenttime = DateTime.Now;
        PlayerPrefs.SetString("LoginDayTime", presenttime.ToString());
    }
}
