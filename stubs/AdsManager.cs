// Stand-in for the ad networks, which can't be had here: each call only prints one line that names
// it. No ad is shown and nothing goes over the network.
using System;
using System.Runtime.CompilerServices;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	static void Report([CallerMemberName] string name = null) => Console.WriteLine("ads: " + name);

	public void ShowBannerAtTop() => Report();
	public void ShowBannerAtBottom() => Report();
	public void HideBanner() => Report();
	public void ShowInterstitial() => Report();
	public void ShowAppLovin() => Report();
	public void nativeaddLarge() => Report();
	public void Nativealargedestroy() => Report();
	public void PauseAd_Unity_Heyzapp_admob_applovin_Startapp() => Report();
	public void FailAd_Heyzapp_Admob_Unity_Applovin_Startapp() => Report();
	public void CompleteAd_Unity_Admob_Applovin_StartAppIntertitial() => Report();
}
