// A plain stand-in for the ad service (AdMob interstitials), not the service: no network, it only keeps
// whether an interstitial is loaded.
public static class AdsManager
{
    public static bool interstitialLoaded { get; private set; }

    public static void LoadAdmobInterstitial()
    {
        interstitialLoaded = true;
    }

    public static void CancelAdmobInterstitial()
    {
        interstitialLoaded = false;
    }
}
