// Stand-in for the ad network's interstitial: no ads are served here, so it only says that one shows.
using UnityEngine;

public class AdmobMIRETRA_Interstitial : MonoBehaviour {
	public void showInterstitialImmediately () {
		System.Console.WriteLine ("An interstitial ad shows");
	}
}
