using Belderix.FPS;
using Belderix.MiniMap;
using Belderix.SkyDiver;
using Belderix.UI;
using UnityEngine;

/// <summary>
/// Starts the flight when the game scene starts, counts the kills against the level's goal and shows
/// the level-failed panel.
/// </summary>
public class GameController : MonoBehaviour
{
    static GameController _instance;

    public MiniMapController miniMap;

    public FPSPlayer fpsPlayer;

    public UIController uiController;

    [HideInInspector]
    public int maxLevelEnemies;

    [SerializeField]
    GameObject levelFailedPanel;

    int kills;

    public static GameController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<GameController>();
            }

            return _instance;
        }
    }

    void Start()
    {
        SkyDiver.Instance.StartController();
    }

    public void OnGameFailed()
    {
        levelFailedPanel.SetActive(true);
    }

    public void EnemyKilled()
    {
        kills++;
        uiController.ShowKillCount(kills, maxLevelEnemies);
    }
}
