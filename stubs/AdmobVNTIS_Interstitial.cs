// Stand-in for the AdMob interstitial ad plugin, not the plugin: no network. Showing an ad prints a
// line and raises OnAdOpened.
using System;

public class AdmobVNTIS_Interstitial
{
	static readonly AdmobVNTIS_Interstitial instance = new AdmobVNTIS_Interstitial ();

	public event Action OnAdOpened;

	public static AdmobVNTIS_Interstitial _get () => instance;

	public static void _showInterstitialImmediately ()
	{
		Console.WriteLine ("interstitial shown");
		instance.OnAdOpened?.Invoke ();
	}
}
