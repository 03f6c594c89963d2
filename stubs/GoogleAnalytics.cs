// Stand-in for the Google Analytics script: a MonoBehaviour that keeps itself through scene loads
// as `instance` and prints each screen it logs (`analytics: TITLE`). Nothing is sent.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;
    public string propertyID;
    public string bundleID;
    public string appName;
    public string appVersion;

    void Awake()
    {
        if (instance) { Destroy(gameObject); return; }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LogScreen(string title) { Engine.Report("analytics", title); }
}
