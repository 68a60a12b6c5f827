// Stands in for the ad service (its SDK wrappers Ads_Script and GoogleMobileAdsDemoScript): the banner
// counts as loaded at its Start and a full-screen ad only prints that it showed.
using System;
using UnityEngine;

public class Ads_Script : MonoBehaviour
{
    public static bool IsBanner_Loaded;
    public static Ads_Script current;

    void Awake()
    {
        current = this;
    }

    public void ShowFullScreenAd()
    {
        Console.WriteLine("ad: interstitial shown");
    }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static event Action BannerLoadedEvent;

    void Start()
    {
        Ads_Script.IsBanner_Loaded = true;
        BannerLoadedEvent?.Invoke();
    }
}
