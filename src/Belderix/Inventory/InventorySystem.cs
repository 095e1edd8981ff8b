using UnityEngine;

namespace Belderix.Inventory
{
    /// <summary>
    /// The in-game inventory; the store reaches the player's totals through it when no main menu is loaded.
    /// </summary>
    public class InventorySystem : MonoBehaviour
    {
        static InventorySystem _instance;

        private MainMenuManager mainMenuManager = new MainMenuManager();

        public static InventorySystem Instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = FindObjectOfType<InventorySystem>();
                }

                return _instance;
            }
        }

        public MainMenuManager getMainMenuManager
        {
            get { return mainMenuManager; }
        }
    }
}
