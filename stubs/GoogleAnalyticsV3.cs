// Stand-in for the Google Analytics plug-in, not the plug-in: it sends nothing, and prints one line
// of each event it is given.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}
