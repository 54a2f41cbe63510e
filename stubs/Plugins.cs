// Stand-ins for two plug-ins: bl_MiniMap, the minimap (the type alone, no map is drawn), and
// MidatixMonetization, the ad service (shows no ads, only prints what was asked for).
using UnityEngine;

public class bl_MiniMap : MonoBehaviour { }

public class MidatixMonetization : MonoBehaviour
{
    public static MidatixMonetization instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowInterstitialMediation() => Debug.Log("ad: interstitial asked for");

    public void showBannerAd() => Debug.Log("ad: banner asked for");
}
