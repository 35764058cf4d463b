using System;
using UnityEngine;

/// <summary>
/// The coin balance, kept in PlayerPrefs. A gain remembers the balance before it and the amount added, so the
/// counter can count from one to the other; a purchase marks the item "Purchased".
/// </summary>
public static class CoinSystem
{
    public static event Action OnIncreaseAmount;
    public static event Action OnDecreaseAmount;
    static int oldCoin;
    static int additionalCoin;

    public static int TotalCoins
    {
        get { return GetCoin(); }
    }

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt("TotalCoins", 0);
    }

    public static int GetOldCoin()
    {
        return oldCoin;
    }

    public static int GetAdditionalCoin()
    {
        return additionalCoin;
    }

    public static void IncreaseCoin(int amount)
    {
        oldCoin = GetCoin();
        additionalCoin = amount;
        PlayerPrefs.SetInt("TotalCoins", oldCoin + amount);
        OnIncreaseAmount?.Invoke();
    }

    public static void DecreaseInAmount(int amount, string itemName)
    {
        PlayerPrefs.SetInt("TotalCoins", GetCoin() - amount);
        PlayerPrefs.SetString(itemName, "Purchased");
        OnDecreaseAmount?.Invoke();
    }
}
