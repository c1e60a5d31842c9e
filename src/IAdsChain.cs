using UnityEngine;

public interface IAdsChain {
	void Init ();

	//check if the Ads is ready to show
	bool IsReady ();

	//check if the Ads is ready to show, and show it
	bool ShowAds ();

	/// <summary>
	/// Update must be called explicitly, since the interface is not a MonoBehaviour.
	/// </summary>
	void Update ();
}
