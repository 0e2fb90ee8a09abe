// Replaces the PlayerPrefsX helper: int and string arrays kept as one PlayerPrefs string each,
// elements joined by commas (string elements escaped, so a comma in one stays inside it).
using System;
using UnityEngine;

public class PlayerPrefsX
{
    public static void SetIntArray(string key, int[] intArray)
    {
        PlayerPrefs.SetString(key, string.Join(",", intArray));
    }

    public static int[] GetIntArray(string key)
    {
        string value = PlayerPrefs.GetString(key);
        return value.Length == 0 ? new int[0] : Array.ConvertAll(value.Split(','), int.Parse);
    }

    public static void SetStringArray(string key, string[] stringArray)
    {
        PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(stringArray, Uri.EscapeDataString)));
    }

    public static string[] GetStringArray(string key)
    {
        string value = PlayerPrefs.GetString(key);
        return value.Length == 0 ? new string[0] : Array.ConvertAll(value.Split(','), Uri.UnescapeDataString);
    }
}
