// Stand-in for the RevMob ad SDK: a session that prints each ad it would show. No ad is served and nothing goes on the network.
using UnityEngine;

public class RevMob {
	readonly string appId;

	RevMob(string appId) {
		this.appId = appId;
	}

	public static RevMob Start(string appId) {
		Debug.Log("RevMob: session started for app " + appId);
		return new RevMob(appId);
	}

	public void ShowFullscreen() {
		Debug.Log("RevMob: fullscreen ad for app " + appId);
	}

	public RevMobBanner CreateBanner(string placement) {
		return new RevMobBanner(placement);
	}
}

public class RevMobBanner {
	readonly string placement;

	public RevMobBanner(string placement) {
		this.placement = placement;
	}

	public void Show() {
		Debug.Log("RevMob: banner " + placement);
	}
}
