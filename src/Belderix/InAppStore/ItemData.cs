/*
 * Inspector-edited data for one in-app entry; sku identifies it to AdsManager, and defaultPrice is
 * shown until a localized price exists.
 */
using UnityEngine;

namespace Belderix.InAppStore
{
    [System.Serializable]
    public class ItemData
    {
        public string title;
        public string sku;
        public float defaultPrice;
        public int reward;
        public TypeOfReward typeOfReward; 
        public Sprite rewardSprite;
    }
}
