/*
 * Keeps an ordered chain of ad providers, each paired with a probability, and uses it at the end
 * of a level to try to show one ad before completing the level. Entries are appended by
 * setDefaultAdsChain or by setAdsChain from a JSON list, and each provider is initialised as it is
 * added. Update forwards every frame to every provider. ShowAdvertisement uses the GameManager
 * found in Start, so it must run after Start.
 */
using UnityEngine;
using System.Collections.Generic;

#pragma warning disable 0414

public class AdsManager : MonoBehaviour {

	class AdsChainEntry{
		public IAdsChain adManager;
		public double p;
		public AdsChainEntry(IAdsChain adManager, double p){
			this.adManager = adManager;
			this.p = p;
		}
	}
	List<AdsChainEntry> adschain = new List<AdsChainEntry> ();
	IAdsChain ServeAd;

	GameManager gm;
	public static AdsManager ins;
	void Awake(){
		ins = this;
	}

	void Start () {
		gm = GetComponent<GameManager> ();
	}

	public void setDefaultAdsChain(){
		// Appends to the chain rather than replacing it, so any entries already added by
		// setAdsChain stay in front.
		adschain.Add (new AdsChainEntry (new UnityAds(), 0.7));	//70%で正解
		adschain.Add (new AdsChainEntry (new ChartboostAds(), 0.7));//30% -> x*70%
		adschain.Add (new AdsChainEntry (new GoogleAds(), 0.7));//30% -> x*70%

		for(var i = 0 ; i < adschain.Count ; i ++){
			adschain[i].adManager.Init();
		}
	}

	public void setAdsChain(JSONObject adsChain){
	
		foreach(JSONObject adsChainPart in adsChain.list) {
			
			IAdsChain ad = null;
			// An "ad" name other than the four below leaves ad null and the part is skipped; the
			// entry's probability comes from its "pct" number.
			if(adsChainPart["ad"].str == "UnityAds"){
				ad = new UnityAds();
			}else if(adsChainPart["ad"].str == "GoogleAds"){
				ad = new GoogleAds();
			}else if(adsChainPart["ad"].str == "ChartboostAds"){
				ad = new ChartboostAds();
			}else if(adsChainPart["ad"].str == "OtherAds"){
				ad = new TornefenAds();
			}

			if(ad == null){
				continue;
			}
			
			adschain.Add (new AdsChainEntry (ad, adsChainPart["pct"].n));

				ad.Init();
		}
	}

	void Update(){
		for(var i = 0 ; i < adschain.Count ; i ++){
			adschain[i].adManager.Update();
		}
	}
		
	public void ShowAdvertisement(){

		gm.GameState = GameManager.GAMESTATES.GAMESTATE_END;
		gm.piggyScript.Pause();
		
		// Every path out of this method ends in LevelCompleted, whether an ad is shown or not.
		if(adschain.Count == 0){
			gm.LevelCompleted();
			return;
		}

		int i = 0;
		int repeat = 0;
		// Walks the chain in order and tries each entry with chance p, stopping at the first ready
		// provider whose ShowAds returns true. It gives up after 20 full passes. With the default
		// three entries at 0.7, Chartboost is the first one tried in a pass with chance 0.3 × 0.7
		// = 0.21.
		while(repeat < 20){
			if(Random.value <= adschain[i].p){
				if(adschain[i].adManager.IsReady()){
					if(adschain[i].adManager.ShowAds()){
						gm.LevelCompleted();
						return;
					}else{
						//As Show Ads result was false, continue the chain
					}
				}else{
					//As the ad is not ready, continue the chain
				}
			}else{
				//As the random item was not under the probability, continue the chain
			}
			
			i++;
			if(i >= adschain.Count){
				repeat++;
				i = 0;
			}
		}
		//If after 20 repeats, always showed false, better to force win the game
		gm.LevelCompleted();
	}
}

/// <summary>
/// IsReady always returns false, so ShowAdvertisement never shows this provider and moves on to the
/// next entry.
/// </summary>
public class TornefenAds	: IAdsChain{
	
	public void Init(){
		
	}
	
	public bool IsReady(){
		return false;
	}
	
	public bool ShowAds(){
		return false;
	}
	
	public void Update(){
		
	}
}
