// Stand-in for the Unity Ads helper script, not Unity Ads: no ad is ever available here. A request
// prints one line of what was asked, and nothing more.
using UnityEngine;

public class UnityAdsHelper : MonoBehaviour {

    public static void ShowAd(string zone, bool pauseGameDuringAd)
    {
        Debug.Log("Unity Ads: ad in zone " + zone + " (pause game: " + pauseGameDuringAd + "): no ad");
    }
}
