// Stand-in for the interstitial and banner ads plugin: prints what it is asked; an interstitial is dismissed at once.
using UnityEngine;

public enum TapForTapVerticalAlignment { Top, Center, Bottom }
public enum TapForTapHorizontalAlignment { Left, Center, Right }

public interface ITapForTapInterstitial {
	void OnShow();
	void OnDismiss();
}

public static class TapForTap {
	static ITapForTapInterstitial listener;

	public static void initialize(string apiKey) {
		Debug.Log("[ads] interstitials initialized: " + apiKey);
	}

	public static void setInterstitiallListener(ITapForTapInterstitial interstitialListener) {
		listener = interstitialListener;
	}

	public static void PrepareInterstitial() {
		Debug.Log("[ads] interstitial prepared");
	}

	public static void ShowInterstitial() {
		Debug.Log("[ads] interstitial shown");
		if (listener == null) return;
		// Both callbacks fire before this returns, whereas a real interstitial reports its
		// dismissal only when the player later closes it.
		listener.OnShow();
		listener.OnDismiss();
	}

	public static void CreateAdView(TapForTapVerticalAlignment vertical, TapForTapHorizontalAlignment horizontal) {
		Debug.Log("[ads] banner shown " + vertical + " " + horizontal);
	}

	public static void RemoveAdView() {
		Debug.Log("[ads] banner removed");
	}
}
