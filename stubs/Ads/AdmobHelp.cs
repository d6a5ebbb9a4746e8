// Stand-in for the AdMob ad helper (AdmobHelp): no ads here; each call is reported to the engine's log, and the
// quit ad's closing is sent back to the game as the SDK's message.
using UnityEngine;

public class AdmobHelp
{
	public static AdmobHelp Instance { get; } = new AdmobHelp();

	public void Init() { Engine.Log("Ad Init"); }

	public void ShowBanner() { Engine.Log("Ad ShowBanner"); }

	public void HideBanner() { Engine.Log("Ad HideBanner"); }

	public void ShowInterstitial() { Engine.Log("Ad ShowInterstitial"); }

	// The quit ad is closed a second later; the SDK's message then reaches every active object, the game among them.
	public void ShowQuitInterstitial()
	{
		Engine.Log("Ad ShowQuitInterstitial");
		Engine.Later(1, () =>
		{
			foreach (GameObject go in Engine.AllObjects)
				if (go.activeInHierarchy) go.SendMessage("didFinishInterstitialEvent", string.Empty);
		});
	}
}
