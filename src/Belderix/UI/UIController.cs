/*
 * Writes the kill count into a HUD label as kills over the level's goal, for example "3 / 10".
 */
using UnityEngine;
using UnityEngine.UI;

namespace Belderix.UI
{
    /// <summary>
    /// The in-game HUD behind GameController.uiController.
    /// </summary>
    public class UIController : MonoBehaviour
    {
        [SerializeField]
        private Text killCountText;

        public void ShowKillCount(int kills, int maxKills)
        {
            killCountText.text = kills + " / " + maxKills;
        }
    }
}
