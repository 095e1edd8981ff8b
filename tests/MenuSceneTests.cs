/*
 * Exercises the menu scene end to end by typed commands, then checks scene objects, PlayerPrefs
 * and captured console output. Each test starts the scene itself, while the constructor wipes
 * PlayerPrefs first. The tests cover the daily bonus, the store and its purchases, the house ad,
 * and the timed effects.
 */
using System;
using Belderix.Inventory;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class MenuSceneTests
    {
        public MenuSceneTests()
        {
            // xUnit builds a new instance for every test, so each test starts with empty
            // PlayerPrefs, as on a first launch.
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// Reads the total through a fresh manager on each access, so every assert sees the value
        /// stored at that moment.
        /// </summary>
        static int Cash => new MainMenuManager().GetTotalCashCount();

        [Fact]
        public void FirstStartOpensTheBonusAndCollectingPaysToday()
        {
            Program.Start("menu");
            Run("wait 1.1");
            Assert.True(Find("DailyBonus").activeSelf);

            // Day2 is tapped first to show that only the current day accepts a tap; Day1 then pays
            // 100.
            string log = Log("tap Day2", "tap Day1");
            Assert.Contains("Day2 is not interactable", log);
            Assert.Contains("DailyBonus plays coin sound", log);
            Assert.Equal(100, Cash);
            Assert.True(Find("Day1/Collected").activeSelf);
            Assert.NotNull(Find("Day1/CoinsEffect(Clone)"));

            // Waiting 2.1 s lets the coin effect clone go before the panel is closed.
            Run("wait 2.1", "tap CloseBonus");
            Assert.Null(Find("CoinsEffect(Clone)"));
            Assert.False(Find("DailyBonus").activeSelf);
        }

        [Fact]
        public void BonusWaitsTwentyFourHoursAndStartsOverAfterDaySeven()
        {
            // A login 23 hours ago keeps the bonus hidden; the second start moves it to 25 hours.
            PlayerPrefs.SetInt("HasLogin", 0);
            PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-23).ToString());
            Program.Start("menu");
            Run("wait 1.5");
            Assert.False(Find("DailyBonus").activeSelf);

            PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-25).ToString());
            // With 6 gifts collected, Day7 is next: it pays 700 and the counter returns to 0, so
            // the cycle starts over.
            PlayerPrefs.SetInt("CurrentGiftCollected", 6);
            Program.Start("menu");
            Run("wait 1.1", "tap Day7");
            Assert.Equal(700, Cash);
            Assert.Equal(0, PlayerPrefs.GetInt("CurrentGiftCollected"));
        }

        [Fact]
        public void StoreListsItemsAndUnpaidBuysAddNothing()
        {
            Program.Start("menu");
            Run("tap StoreButton");
            Assert.Equal("Bag of Cash", Find<Text>("CashGroup/Cash_0/Title").text);
            Assert.Equal("5000", Find<Text>("Cash_0/Reward").text);
            Assert.Equal("1.99  $", Find<Text>("CoinGroup/Coin_1/Price").text);

            // Neither buy is paid, so cash and coins both stay at 0.
            Assert.Contains("Billing: cash_5000 not paid", Log("tap Cash_0/Buy", "tap Coin_1/Buy"));
            Assert.Equal(0, Cash);
            Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));

            Run("tap Back");
            Assert.False(Find("Store").activeSelf);
            Assert.True(Find("MainMenu").activeSelf);
            Run("tap StoreButton", "tap Exit");
            Assert.False(Find("Store").activeSelf);
        }

        [Fact]
        public void PaidPurchaseAddsThroughTheMenuOrTheInventory()
        {
            Program.Start("menu");
            // Set after Start so that the purchases in this test succeed.
            AdsManager.Instance.answersPaid = true;
            string log = Log("tap StoreButton", "tap Cash_0/Buy", "tap Coin_1/Buy");
            Assert.Equal(5000, Cash);
            Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
            Assert.Equal("5000", Find<Text>("Dollars").text);
            Assert.Contains("PopUp InApp: Pile of Coins", log);

            // In a game scene there is no main menu: the inventory takes the reward.
            UnityEngine.Object.Destroy(MainMenuController.Instance.gameObject);
            new GameObject("Inventory", typeof(InventorySystem));
            Run("tap Cash_0/Buy");
            Assert.Equal(10000, Cash);
        }

        [Fact]
        public void HouseAdOpensItsLinkAndCloses()
        {
            Program.Start("menu");
            string log = Log("tap AdImage", "tap Download");
            // Splitting on the logged line gives one more part than there are matches, so 2 means
            // both taps opened the link.
            Assert.Equal(2, log.Split("Application.OpenURL: " + MenuScene.AdLink).Length - 1);

            Run("key Escape");
            Assert.Null(Find("HouseAd"));
            // Escape has removed the ad, so the scene is started again to test the close button.
            Program.Start("menu");
            Run("tap CloseAd");
            Assert.Null(Find("HouseAd"));
        }

        [Fact]
        public void EffectsFadeColourAndSpin()
        {
            Program.Start("menu");
            Run("wait 0.5");
            // At 0.5 s each fade and the gun's turn are partway, and each is checked within a
            // range.
            Assert.InRange(Find<Text>("GameTitle").color.a, 0.4f, 0.5f);
            Assert.InRange(Find<Image>("AdImage").color.a, 0.4f, 0.5f);
            Assert.InRange(Find<Image>("BlackScreen").color.a, 0.7f, 0.8f);
            Assert.InRange(Find("Gun").transform.eulerAngles.y, 30, 32);

            Gradient gradient = Find<Gradient>("GameTitle");
            var mesh = Find<Text>("GameTitle").vertices;
            // Vertex 0 takes the bottom colour and vertex 1 the top; comparing strings avoids
            // float equality.
            Assert.Equal(gradient.bottomColor.ToString(), mesh[0].color.ToString());
            Assert.Equal(gradient.topColor.ToString(), mesh[1].color.ToString());

            // By 1.5 s both fades have ended at full alpha.
            Run("wait 1");
            Assert.Equal(1, Find<Text>("GameTitle").color.a);
            Assert.Equal(1, Find<Image>("AdImage").color.a);
        }
    }
}
