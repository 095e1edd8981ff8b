/*
 * Sells one store entry: Buy subscribes a callback to AdsManager's purchase event and asks it to
 * buy the entry's sku. The callback credits the reward, shows a confirmation popup, logs analytics
 * and unsubscribes itself. SetValue fills the text and image widgets from myData, so myData must
 * be assigned before it is called.
 */
using Belderix.Inventory;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Belderix.InAppStore
{
    public class InAppItem : MonoBehaviour
    {
        [SerializeField] Text titleText;
        [SerializeField] Text priceText;
        [SerializeField] Text rewardText;
        [SerializeField] Image rewardImage;


        /// <summary>
        /// Assigned by the store before SetValue is called; its sku ties this button to purchase
        /// results.
        /// </summary>
        public ItemData myData;



        public void Buy()
        {
            if (AdsManager.Instance)
            {
                // Subscribes before requesting, so a result raised during PurchaseProduct is still
                // received; every Buy click adds one more subscription.
                AdsManager.Instance.OnItemPurchased+= BuyButtonCallBack;
                AdsManager.Instance.PurchaseProduct(myData.sku);
                AdsManager.Instance.SetEvent(("Inapp Button Click :" + myData.sku));
                
            }
        }

        void BuyButtonCallBack(bool result, string sku)
        {
            // Every subscribed item hears each purchase result, so the sku check keeps only the
            // button that was bought from paying out.
            if (result == true && sku == myData.sku)
            {
                switch (myData.typeOfReward)
                {
                    case TypeOfReward.Cash:
                        // Credits through the main menu when it exists and refreshes its dollars
                        // text; otherwise through InventorySystem's manager, with no text refresh.
                        if (MainMenuController.Instance)
                        {
                            MainMenuController.Instance.mainMenuManager.addCash(myData.reward);
                            MainMenuController.Instance.updateDollarsText();
                        }
                        else if (InventorySystem.Instance)
                        {
                            InventorySystem.Instance.getMainMenuManager.addCash(myData.reward);
                        }
                        break;

                    case TypeOfReward.Coin:
                        if (MainMenuController.Instance)
                        {
                            MainMenuController.Instance.mainMenuManager.addCoins(myData.reward);
                            MainMenuController.Instance.updateDollarsText();
                        }
                        else if (InventorySystem.Instance)
                        {
                            InventorySystem.Instance.getMainMenuManager.addCoins(myData.reward);
                        }
                        break;

                    // Any other reward type credits nothing here, yet the popup and analytics
                    // below still run.
                    default:
                        break;
                }

                // The enum name is used in the message, e.g. reward 500 of Coin gives
                // "...purchased  500 Coin".
                AdsManager.Instance.ShowPopUp("InApp", myData.title, "Collect", string.Empty, "You Successfuly purchased  " + myData.reward + " " + myData.typeOfReward, null);

                AdsManager.Instance.SetEventWithParam("InApp Store :", new Dictionary<string, object>
                    {
                        {myData.typeOfReward.ToString(), myData.reward },
                        {"Purchase Success", (int)myData.defaultPrice}
                    });
            }

            // Runs whatever the result or sku, so one callback is consumed per invocation of the
            // event.
            AdsManager.Instance.OnItemPurchased -= BuyButtonCallBack;
        }

        public void SetValue()
        {
            titleText.text = myData.title;
            // The "00" format pads to two digits: 5 shows "05" and 150 stays "150".
            rewardText.text = myData.reward.ToString("00");
            priceText.text = myData.defaultPrice.ToString("0.00") + "  $";

            // The default price, e.g. 1.5 as "1.50  $", stays unless AdsManager returns something
            // other than its "-- --" placeholder.
            if (AdsManager.Instance && AdsManager.Instance.GetLocalizedPrice(myData.sku) != "-- --")
            {
                priceText.text = AdsManager.Instance.GetLocalizedPrice(myData.sku);
            }

            rewardImage.sprite = myData.rewardSprite;
            // Resizes the image to the new sprite's own pixel size.
            rewardImage.SetNativeSize();
        }

    }
}
