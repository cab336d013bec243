/*
 * Exposes three currency totals as static properties stored under PlayerPrefs integer keys,
 * reading 0 while a key is unset. Two enums name the currency and reward kinds.
 */
using UnityEngine;

/// <summary>
/// 代币：金币、钻石和地图，存在 PlayerPrefs 里
/// </summary>
public class CoinManager
{
    public static int Coins
    {
        get { return PlayerPrefs.GetInt("Coins", 0); }
        set { PlayerPrefs.SetInt("Coins", value); }
    }

    public static int Gens
    {
        get { return PlayerPrefs.GetInt("Gens", 0); }
        set { PlayerPrefs.SetInt("Gens", value); }
    }

    public static int Maps
    {
        get { return PlayerPrefs.GetInt("Maps", 0); }
        set { PlayerPrefs.SetInt("Maps", value); }
    }
}

public enum coinType
{
    glod,
    map,
    gen
}

/// <summary>
/// 顺序同 ShowBoxGet 的图片：钻石，金币
/// </summary>
public enum RewardType
{
    /// <summary>
    /// zuanShi is 0 and jinBi is 1, matching sprite arrays built as Sprs("钻石", "金币").
    /// </summary>
    zuanShi,
    jinBi
}
