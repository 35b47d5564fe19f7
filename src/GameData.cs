/*
 * Stores the coin total as the PlayerPrefs int "Coin", which reads 0 until it is first saved.
 */
using UnityEngine;

public class GameData
{
    public static int LoadCoin()
    {
        return PlayerPrefs.GetInt("Coin");
    }

    public static void SaveCoin(int coin)
    {
        PlayerPrefs.SetInt("Coin", coin);
    }
}
