// Builds the menu scene in code from the real components, as the Unity scene holds them: the main menu, the
// daily bonus and its popup, the in-app store, the house ad, the title and gun effects and the ads, billing
// and analytics stand-in. Prefabs wait under an inactive holder.
using System.Collections.Generic;
using Belderix.InAppStore;
using Stubs;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Example.Scene;

namespace Example
{
    public static class MenuScene
    {
        public const string AdLink = "https://example.com/game";

        public static void Build()
        {
            // ad is declared outside the callback so that the SetCustomAd call after Host.Load can
            // reach the component assigned inside it.
            CustomAd ad = null;
            Host.Reset();
            Host.Load(() =>
            {
                Make("AdsManager", null, typeof(AdsManager));
                // Because the holder is inactive, its children (the store item template and the
                // coin effect) stay inactive in the hierarchy and serve as templates.
                GameObject prefabs = Make("Prefabs", null);
                prefabs.SetActive(false);

                GameObject menu = Ui("MainMenu", null);
                Text dollars = Label("Dollars", menu.transform, "");
                // StoreButton opens the store. The controller gets the dollars label and both
                // panels, and its OnBackToMainMenu swaps them back.
                InAppStore store = Ui("Store", null, typeof(InAppStore)).GetComponent<InAppStore>();
                Button("StoreButton", menu.transform, () => store.gameObject.SetActive(true));
                MainMenuController controller = Make("MainMenuController", null, typeof(MainMenuController)).GetComponent<MainMenuController>();
                Set(controller, "dollarsText", dollars);
                Set(controller, "mainMenuPanel", menu);
                Set(controller, "storePanel", store.gameObject);

                // The template item gets its three labels, an image and a Buy button wired to its
                // own Buy method.
                InAppItem item = Ui("InAppItem", prefabs.transform, typeof(InAppItem)).GetComponent<InAppItem>();
                Set(item, "titleText", Label("Title", item.transform, ""));
                Set(item, "rewardText", Label("Reward", item.transform, ""));
                Set(item, "priceText", Label("Price", item.transform, ""));
                Set(item, "rewardImage", Ui("RewardImage", item.transform, typeof(Image)).GetComponent<Image>());
                Button("Buy", item.transform, item.Buy);
                Set(store, "itemPrefab", item);
                // There is one reward group per TypeOfReward, each with its own parent, and every
                // item below names the kind its group has.
                Set(store, "rewardGroups", new List<RewardGroup>
                {
                    new RewardGroup { type = TypeOfReward.Cash, canvasParent = Ui("CashGroup", store.transform) },
                    new RewardGroup { type = TypeOfReward.Coin, canvasParent = Ui("CoinGroup", store.transform) }
                });
                // Each item pairs a sku and default price with a reward amount of its kind, for
                // example 5000 cash for 0.99.
                Set(store, "items", new List<ItemData>
                {
                    new ItemData { title = "Bag of Cash", sku = "cash_5000", defaultPrice = 0.99f, reward = 5000, typeOfReward = TypeOfReward.Cash, rewardSprite = new Sprite { name = "cash" } },
                    new ItemData { title = "Pile of Coins", sku = "coins_500", defaultPrice = 1.99f, reward = 500, typeOfReward = TypeOfReward.Coin, rewardSprite = new Sprite { name = "coins" } }
                });
                Button("Back", store.transform, store.OnBackButtonClick);
                Button("Exit", store.transform, store.OnExitButtonClick);
                store.gameObject.SetActive(false);

                DailyBonusUiController bonus = Ui("DailyBonus", null, typeof(DailyBonusUiController), typeof(AudioSource)).GetComponent<DailyBonusUiController>();
                // The collect actions are listed in day order, so collect[day - 1] wires the Day1
                // button to RewardCollected_Day1, and so on up to day 7.
                var collect = new UnityAction[] { bonus.RewardCollected_Day1, bonus.RewardCollected_Day2, bonus.RewardCollected_Day3, bonus.RewardCollected_Day4, bonus.RewardCollected_Day5, bonus.RewardCollected_Day6, bonus.RewardCollected_Day7 };
                bonus.RewardImages = new List<Button>();
                bonus.RewardAmount = new List<int>();
                for (int day = 1; day <= 7; day++)
                {
                    Button button = Button("Day" + day, bonus.transform, collect[day - 1]);
                    // Each day's button starts with Collected hidden and Locked showing.
                    Ui("Collected", button.transform).SetActive(false);
                    Ui("Locked", button.transform);
                    bonus.RewardImages.Add(button);
                    // The reward amount is day * 100, giving 100 for day 1 up to 700 for day 7, at
                    // the same index as that day's button.
                    bonus.RewardAmount.Add(day * 100);
                }
                bonus.CoinsEffect = Make("CoinsEffect", prefabs.transform);
                bonus.CoinSound = new AudioClip { name = "coin sound" };
                Button("CloseBonus", bonus.transform, bonus.ClosePress);
                bonus.gameObject.SetActive(false);
                // The bonus panel is already inactive here and is handed to CheckDailyBonuns as a
                // GameObject.
                Make("DailyBonusCheck", null, typeof(CheckDailyBonuns)).GetComponent<CheckDailyBonuns>().DailyBonus = bonus.gameObject;

                ad = Ui("HouseAd", null, typeof(CustomAd)).GetComponent<CustomAd>();
                // The three house-ad buttons get no listeners here. The image button also carries
                // a FadeInController.
                ad.gameImage = Button("AdImage", ad.transform, null);
                ad.gameImage.gameObject.AddComponent<FadeInController>();
                ad.downloadButton = Button("Download", ad.transform, null);
                ad.closeButton = Button("CloseAd", ad.transform, null);

                GameObject title = Label("GameTitle", null, "Skydive Battle").gameObject;
                title.AddComponent<FadeInController>();
                // The title fades in and gets a Gradient whose bottom colour is opaque (255, 128,
                // 0).
                title.AddComponent<Gradient>().bottomColor = new Color32(255, 128, 0, 255);
                Make("Gun", null, typeof(GunRotationcontroller));
                Ui("BlackScreen", null, typeof(Image), typeof(FadeOutController));
            });
            // The ads code hands the house ad its link and picture once the scene is there.
            ad.SetCustomAd(AdLink, new Sprite { name = "house ad" });
        }
    }
}
