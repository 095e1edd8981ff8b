/*
 * Keeps the menu's cash label showing the manager's total and swaps the store panel back for the
 * menu panel. The instance is searched for once and then cached.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu: shows the cash total and brings the menu back from the store.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    static MainMenuController _instance;

    /// <summary>
    /// This manager is its own instance, separate from the one InventorySystem holds.
    /// </summary>
    public MainMenuManager mainMenuManager = new MainMenuManager();

    [SerializeField]
    private Text dollarsText;

    [SerializeField]
    private GameObject mainMenuPanel, storePanel;

    public static MainMenuController Instance
    {
        get
        {
            // A destroyed instance tests false here, so the scene is searched again.
            if (!_instance)
            {
                _instance = FindObjectOfType<MainMenuController>();
            }

            return _instance;
        }
    }

    void Start()
    {
        updateDollarsText();
    }

    public void updateDollarsText()
    {
        dollarsText.text = mainMenuManager.GetTotalCashCount().ToString();
    }

    public void OnBackToMainMenu()
    {
        storePanel.SetActive(false);
        mainMenuPanel.SetActive(true);
    }
}
