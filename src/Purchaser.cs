using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coins and owned items are kept in PlayerPrefs; nothing here buys anything, and nothing sets the
/// owned flags.
/// </summary>
public class Purchaser
{
    public static int getCoins()
    {
        return PlayerPrefs.GetInt("coins", 0);
    }

    /// <summary>
    /// With bDoubler the coins are multiplied by getCoinMultiplier.
    /// </summary>
    public static void AddCoins(int iCoins, bool bDoubler, Text textCoins)
    {
        if (bDoubler)
            iCoins *= getCoinMultiplier();
        PlayerPrefs.SetInt("coins", getCoins() + iCoins);
        PlayerPrefs.Save();
        if (textCoins != null)
            textCoins.text = getCoins().ToString();
    }

    /// <summary>
    /// 2 once the coin doubler is owned, else 1.
    /// </summary>
    public static int getCoinMultiplier()
    {
        return PlayerPrefs.GetInt("coin_doubler", 0) == 1 ? 2 : 1;
    }

    public static bool removeForcedAds()
    {
        return PlayerPrefs.GetInt("remove_ads", 0) == 1;
    }
}
