using UnityEngine;
using System.Collections;

/// <summary>
/// Loads a scene after the fade-out time, counted in real time so a paused or slowed game still
/// leaves. Nothing is drawn.
/// </summary>
public class AutoFade : MonoBehaviour
{
    public static void LoadLevel(string aLevelName, float aFadeOutTime, float aFadeInTime, Color aColor)
    {
        GameObject obj = new GameObject("AutoFade");
        DontDestroyOnLoad(obj);
        AutoFade fade = obj.AddComponent<AutoFade>();
        fade.StartCoroutine(fade.Fade(aLevelName, aFadeOutTime));
    }

    IEnumerator Fade(string aLevelName, float aFadeOutTime)
    {
        float end = Time.realtimeSinceStartup + aFadeOutTime;
        while (Time.realtimeSinceStartup < end)
            yield return null;
        Application.LoadLevel(aLevelName);
        Destroy(gameObject);
    }
}
