// Stand-in for the Chartboost ad SDK, not the SDK: no ad is ever available here. Each request
// prints one line of what was asked, and nothing more.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        private string name;
        private CBLocation(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        public static void showRewardedVideo(CBLocation location) { Debug.Log("Chartboost: rewarded video at " + location + ": no ad"); }
        public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost: interstitial at " + location + ": no ad"); }
    }
}
