using UnityEngine;

/// <summary>
/// The player's cash and coin totals, kept in PlayerPrefs so that every scene sees the same amounts.
/// </summary>
public class MainMenuManager
{
    const string cashKey = "TotalCash", coinsKey = "TotalCoins";

    public void addCash(int amount)
    {
        PlayerPrefs.SetInt(cashKey, GetTotalCashCount() + amount);
    }

    public void addCoins(int amount)
    {
        PlayerPrefs.SetInt(coinsKey, PlayerPrefs.GetInt(coinsKey, 0) + amount);
    }

    public int GetTotalCashCount()
    {
        return PlayerPrefs.GetInt(cashKey, 0);
    }
}
