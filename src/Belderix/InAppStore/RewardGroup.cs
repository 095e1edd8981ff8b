/*
 * Links a reward type to the scene object under which the store places items of that type.
 */
using UnityEngine;

namespace Belderix.InAppStore
{
    [System.Serializable]
    public class RewardGroup
    {
        [SerializeField] string name;
        public TypeOfReward type;
        public GameObject canvasParent;
    }
}
