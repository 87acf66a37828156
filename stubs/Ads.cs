// Stand-ins for the ad networks: Google Mobile Ads (AdMob), AppLovin, nend and Zucks. No ad is
// shown; each logs what it would show or hide, so that MainManager's rotation can be followed.
using UnityEngine;

public enum GADBannerSize { IABBanner, MediumRectangle }

public class GoogleMobileAdBanner
{
	public int id;
	public GADBannerSize size;
	public void Show() { Debug.Log("Ad: AdMob " + size + " " + id + " shown"); }
}

public static class GoogleMobileAd
{
	static int iNextId;
	public static bool IsInited;
	public static void Init() { IsInited = true; }
	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) { return new GoogleMobileAdBanner { id = ++iNextId, size = size }; }
	public static void DestroyBanner(int id) { Debug.Log("Ad: AdMob " + id + " hidden"); }
	public static void StartInterstitialAd() { Debug.Log("Ad: AdMob interstitial shown"); }
}

public static class AppLovin
{
	static bool bPreloaded;
	/// <summary>
	/// Both calls do nothing here; the AppLovin SDK itself keeps the key and starts its services
	/// with it.
	/// </summary>
	public static void SetSdkKey(string key) { }
	public static void InitializeSdk() { }
	public static void PreloadInterstitial() { bPreloaded = true; }
	public static bool HasPreloadedInterstitial() { return bPreloaded; }
	public static void ShowInterstitial() { Debug.Log("Ad: AppLovin interstitial shown"); }
	public static void ShowAd(float x, float y) { Debug.Log("Ad: AppLovin banner shown"); }
	public static void HideAd() { Debug.Log("Ad: AppLovin banner hidden"); }
}

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public void Show() { Debug.Log("Ad: nend " + name + " shown"); }
		public void Hide() { Debug.Log("Ad: nend " + name + " hidden"); }
	}
}

namespace NendUnityPlugin.Common
{
	public static class NendUtils
	{
		public static NendUnityPlugin.AD.NendAdBanner GetBannerComponent(string name) { return GameObject.Find(name).GetComponent<NendUnityPlugin.AD.NendAdBanner>(); }
	}
}

namespace ZucksAdNetwork
{
	public class ZucksAdNetworkBanner : MonoBehaviour
	{
		public void Show() { Debug.Log("Ad: Zucks " + name + " shown"); }
		public void Hide() { Debug.Log("Ad: Zucks " + name + " hidden"); }
	}

	public class ZucksAdNetworkInterstitial : MonoBehaviour { }
}
