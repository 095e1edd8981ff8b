/*
 * Builds the store screen at Start: each configured ItemData gets a copy of the item prefab,
 * placed under the parent object of the RewardGroup whose type matches the item's reward type.
 * Items whose type has no group are skipped. The back and exit buttons either return to the main
 * menu or hide this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Belderix.InAppStore
{
    public class InAppStore : MonoBehaviour
    {

        [SerializeField] InAppItem itemPrefab;
        [SerializeField] List<RewardGroup> rewardGroups;
        [SerializeField] List<ItemData> items;

        List<InAppItem> uiItems = new List<InAppItem>();
        void Start()
        {
            CreatItem();
        }

        void CreatItem()
        {
            for (int i = 0; i < items.Count; i++)
            {
                // The first group with the matching type wins; null means no parent, so the item
                // is not shown.
                RewardGroup rewardGroup = getRewardGroup(items[i].typeOfReward);
                if (rewardGroup != null)
                {
                    GameObject item = Instantiate<GameObject>(itemPrefab.gameObject, rewardGroup.canvasParent.transform);
                    item.transform.localScale = Vector3.one;
                    // Named by type and list index, e.g. the fourth item of type Coin becomes
                    // "Coin_3".
                    item.name = rewardGroup.type.ToString() + "_" + i.ToString();
                    // myData must be set before SetValue, which reads it to fill the widgets.
                    item.GetComponent<InAppItem>().myData = items[i];
                    item.SetActive(true);
                    item.GetComponent<InAppItem>().SetValue();
                }
            }
        }

        RewardGroup getRewardGroup(TypeOfReward type)
        {
            foreach (var item in rewardGroups)
            {
                if (item.type == type)
                {
                    return item;
                }
            }
            // Reached when no group of the requested type is configured.
            print("add item Group ");
            return null;
        }


        public void OnBackButtonClick()
        {
            if (MainMenuController.Instance)
            {
                // Does nothing if no main menu controller exists in the scene.
                MainMenuController.Instance.OnBackToMainMenu();
            }
        }

        public void OnExitButtonClick()
        {
            gameObject.SetActive(false);
        }
    }
}
