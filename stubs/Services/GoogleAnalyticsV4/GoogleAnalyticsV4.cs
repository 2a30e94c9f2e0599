// Stand-in for the Google Analytics plug-in's GoogleAnalyticsV4 component (analytics): events are
// only logged.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("GoogleAnalyticsV4 event: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}
