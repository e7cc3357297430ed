// Stand-in for the Google Analytics plugin: logging a screen prints its name.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("Analytics screen: " + title);
    }
}
