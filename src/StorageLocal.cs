/*
 * Static string storage over Unity PlayerPrefs; put flushes with PlayerPrefs.Save at once, and
 * clear removes every stored key.
 */
using UnityEngine;

public class StorageLocal {
    public StorageLocal()
    {
        
    }
    public static void put(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static string get(string key)
    {
        // A missing key reads as an empty string, so only exist can tell it apart from a stored
        // empty value.
        string value = PlayerPrefs.GetString(key);
        if (!string.IsNullOrEmpty(value))
        {
            return value;
        }
        return value;
    }

    public static bool exist(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void clear()
    {
        PlayerPrefs.DeleteAll();
    }
}
