/*
 * Wraps StartApp ad calls: Awake preloads an ad, ShowSplashAd shows it and reloads the next,
 * ShowBannerAd adds a top banner, and Log prints only when DebugControl is set.
 */
using UnityEngine;

public class Ads : MonoBehaviour {
	public bool DebugControl;
	private string m_LogPrefix = "[Ads] ";

	void Awake() {
		Log ("Splash reklam yükleniyor.");
		StartApp.StartAppWrapper.loadAd ();
	}
	public void ShowBannerAd ()
	{
		this.Log ("Banner reklam gösteriliyor.");
		StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.AUTOMATIC,StartApp.StartAppWrapper.BannerPosition.TOP); 
	}
	public void ShowSplashAd ()
	{
		this.Log ("Splash reklam gösteriliyor.");
		StartApp.StartAppWrapper.showAd ();
		// Reloading right after showing keeps an ad ready for the next call.
		StartApp.StartAppWrapper.loadAd (); 
	}
	private void Log (string aText)
	{
		if (this.DebugControl) {
			Debug.Log (this.m_LogPrefix + aText);
		}
	}
}
