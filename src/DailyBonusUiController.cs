/*
 * Drives the seven-day bonus popup: each day has a button whose child 0 marks it as collected and
 * whose child 1 covers it until it is unlocked. Awake disables all buttons and marks the days
 * already collected. ActiveRewardImage unlocks today's button, whose click handler pays through
 * CheckDailyBonuns and plays a coin effect and sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DailyBonusUiController : MonoBehaviour
{
    CheckDailyBonuns refCheckDailyBonus;
    public List<Button> RewardImages;
    public List<int> RewardAmount;
    public GameObject CoinsEffect;
    public AudioClip CoinSound;
    AudioSource audioSource;
    private void Start()
    {
    }
    // Use this for initialization
    void Awake()
    {
        // Requires a CheckDailyBonuns in the scene; without it no buttons are set up, and the
        // collect and unlock methods fail on the null reference.
        refCheckDailyBonus = FindObjectOfType<CheckDailyBonuns>();

        if (refCheckDailyBonus != null)
        {
            int currentGift = refCheckDailyBonus.CurrentGiftStatus();
            // Each button must have at least two children, because child 1 is read here.
            for (int i = 0; i < RewardImages.Count; i++)
            {
                RewardImages[i].interactable = false;
                print("name is :" + RewardImages[i].gameObject.transform.GetChild(1).transform.gameObject.name);
            }

            // Example: currentGift 3 marks days 1–3 collected, so RewardImages must hold at least
            // that many entries.
            if (currentGift != 0)
            {
                for (int i = 0; i < currentGift; i++)
                {
                    RewardImages[i].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
                    RewardImages[i].gameObject.transform.GetChild(1).transform.gameObject.SetActive(false);
                }
            }
        }
        // An AudioSource on this object is required for the coin sound.
        audioSource = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClosePress()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each day handler differs only by index: pay RewardAmount[n], show the collected marker,
    /// disable the button, play the effect. RewardAmount needs seven entries.
    /// </summary>
    public void RewardCollected_Day1()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[0]);
        RewardImages[0].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[0].interactable = false;
        ShowCoins_Effect_And_Sound(0);
    }

    public void RewardCollected_Day2()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[1]);
        RewardImages[1].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[1].interactable = false;
        ShowCoins_Effect_And_Sound(1);
    }
    public void RewardCollected_Day3()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[2]);
        RewardImages[2].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[2].interactable = false;
        ShowCoins_Effect_And_Sound(2);
    }
    public void RewardCollected_Day4()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[3]);
        RewardImages[3].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[3].interactable = false;
        ShowCoins_Effect_And_Sound(3);
    }
    public void RewardCollected_Day5()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[4]);
        RewardImages[4].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[4].interactable = false;
        ShowCoins_Effect_And_Sound(4);
    }
    public void RewardCollected_Day6()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[5]);
        RewardImages[5].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[5].interactable = false;
        ShowCoins_Effect_And_Sound(5);
    }
    public void RewardCollected_Day7()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[6]);
        RewardImages[6].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[6].interactable = false;
        ShowCoins_Effect_And_Sound(6);
    }

    public void ShowCoins_Effect_And_Sound(int id)
    {
        // The effect is parented to the clicked button, turned 180° about Y, and destroyed after
        // two seconds.
        GameObject effect = Instantiate(CoinsEffect, transform.position, Quaternion.identity);
        effect.transform.parent = RewardImages[id].transform;
        effect.transform.position = RewardImages[id].transform.position;
        effect.transform.eulerAngles = new Vector3(0, -180, 0);
        audioSource.PlayOneShot(CoinSound);
        print("particle has been shown");
        Destroy(effect, 2);
    }

    public void ActiveRewardImage()
    {
        // The index is read from PlayerPrefs, 0 to 6, so RewardImages must hold seven buttons.
        int currentGift = refCheckDailyBonus.CurrentGiftStatus();
        RewardImages[currentGift].interactable = true;
        RewardImages[currentGift].transform.GetChild(1).transform.gameObject.SetActive(false);
    }
}
