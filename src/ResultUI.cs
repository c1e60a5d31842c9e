/*
 * Runs the end-of-level result screen. updateEndLevelScreen and SetRewardInfo fill the texts from
 * GameManager; PlayCurtainAnim opens or closes a curtain, and FinishCurtainAnim, after an opening,
 * saves any new best score, shows the money panel and schedules a poke hint seven seconds later.
 * The skip button first jumps the count animations to their end, and a second tap, like the
 * next-level button, hides the panel, advances the level and restarts play.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultUI : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts reach this screen as ResultUI.ins; the last instance awakened
	/// wins.
	/// </summary>
	public static ResultUI ins;

	bool showBalance = false;
	float score = 0.0f;
	int coin = 0;
	float bonus = 0.0f;
	int level = 0;
	float multipliedRate = 0.0f;
	float youWin;
	Text tx_Coins;
	Text tx_Level;
	Text tx_Bonus;
	Text tx_Score;
	Text tx_YouWin;
		
	Transform youWinImg;

	Transform panel_MoneySattled;
	/// <summary>
	/// 0 means the count animations have not been skipped yet; any other value makes the next skip
	/// tap leave the screen.
	/// </summary>
	int countTapSkip = 0;

	Transform poke;
	bool showPoke = false;

	Button btn_SkipAnim;
	Button btn_NextLevel;

	Animator animCurtain;
	Animator animMoneySettle;
	Animator animYouWin;

	float recordScore;

	void Awake ()
	{
		ins = this;

		tx_Coins = transform.Find ("Panel_MoneySattled/img_Coin/Text").GetComponent<Text> ();
		tx_Level = transform.Find ("Panel_MoneySattled/img_Level/Text").GetComponent<Text> ();
		tx_Bonus = transform.Find ("Panel_MoneySattled/img_Bonus/Text").GetComponent<Text> ();
		tx_Score = transform.Find ("Panel_MoneySattled/img_Score/Text").GetComponent<Text> ();
		tx_YouWin = transform.Find ("Panel_MoneySattled/img_EarnMoney/Text").GetComponent<Text> ();
		youWinImg = transform.Find ("Panel_MoneySattled/img_EarnMoney");
		panel_MoneySattled = transform.Find ("Panel_MoneySattled");

		poke = transform.Find ("Panel_MoneySattled/Poke");
		btn_SkipAnim = transform.Find ("Panel_MoneySattled/btn_SkipAnim").GetComponent<Button> ();
		EventTriggerListener.Get (btn_SkipAnim.gameObject).onClick = OnButtonClick;

		btn_NextLevel = transform.Find ("Panel_MoneySattled/btn_NextLevel").GetComponent<Button> ();
		EventTriggerListener.Get (btn_NextLevel.gameObject).onClick = OnButtonClick;
	}

	void Start ()
	{
		recordScore = SaveData.ins ().SaveBestScore;
		animMoneySettle = panel_MoneySattled.GetComponent<Animator> ();
		animYouWin = youWinImg.GetComponent<Animator> ();
	}

	void OnButtonClick (GameObject go)
	{

		if (go == btn_SkipAnim.gameObject) {
			// When the money animation already sits in the state named "Null", the count goes to
			// 1, so this same tap leaves the screen.
			if (animMoneySettle.GetCurrentAnimatorStateInfo(0).IsName("Null")) {
				countTapSkip++;
			}

			if (countTapSkip == 0) {
				// Normalized time 1 jumps both animations to their last frame.
				animMoneySettle.Play ("CountMoney", 0, 1);
				animYouWin.Play ("YouWin", 0, 1);
				countTapSkip++;
			} else {
				countTapSkip = 0;
				ToNextLevel ();
			} 
		}

		if (go == btn_NextLevel.gameObject) {
			countTapSkip = 0;
			ToNextLevel ();
		}

		SoundManager.ins.buttonEfxSource.Play ();
	}

	void ToNextLevel ()
	{
		SoundManager.ins.pressBellyEfxSource.Play ();
			
		// Stops the pending poke so it cannot appear after the panel hides.
		CancelInvoke ("StartPoke");
		poke.gameObject.SetActive (false);
		panel_MoneySattled.gameObject.SetActive (false);

		GameManager.ins ().UpdateLevel ();
		PlayCurtainAnim (false);

		youWinImg.gameObject.SetActive (false);
		StartCoroutine (GameManager.ins ().StartPlay ());
	}

	public void PlayCurtainAnim (bool show)
	{
		showBalance = show;
		if (animCurtain == null) {
			animCurtain = GetComponent<Animator> ();
		}
		print ("-------------------------------" + animCurtain.recorderMode);
		if (show) {
		
			animCurtain.SetFloat ("CurtainDirection", 1);
			animCurtain.Play ("ShowCurtain", 0, 0);

			SoundManager.ins.hurrayEfxSource.Play ();			
		} else {
			// Closing plays the same clip from its end with CurtainDirection -1, instead of from
			// its start with 1.
			animCurtain.SetFloat ("CurtainDirection", -1);
			animCurtain.Play ("ShowCurtain", 0, 1);
		}
	}

	public void FinishCurtainAnim ()
	{
		// Only an opening curtain leads to the money panel.
		if (showBalance) {
			score = GameManager.ins ().totalScore;
			// Compared with the best score read in Start and kept in step with each new best.
			if (score > recordScore) {
				SaveData.ins ().SaveBestScore = score;
				recordScore = score;
			}

			tx_YouWin.text = youWin.ToString ();
			panel_MoneySattled.gameObject.SetActive (true);

			Invoke ("StartPoke", 7);
		}
	}

	public void updateEndLevelScreen ()
	{
		coin = GameManager.ins ().coin;
		level = GameManager.ins ().getCurrentLevel ();
		bonus = GameManager.ins ().multipliedRate;
		score = GameManager.ins ().totalScore;

		tx_Coins.text = coin.ToString ();
		tx_Level.text = level.ToString ();
		tx_Bonus.text = bonus.ToString ();
		tx_Score.text = score.ToString ();
	}

	public void SetRewardInfo (int s, int reward)
	{
		// Shows the reward only when s is 1 and reward is non-zero: s=1, reward=50 shows 50; s=0
		// hides it.
		if (s != 1 || reward == 0) {
			youWinImg.gameObject.SetActive (false);
		} else {
			youWinImg.gameObject.SetActive (true);
			youWin = reward;
			tx_YouWin.text = youWin.ToString ();
		}
	}

	void StartPoke ()
	{
		poke.gameObject.SetActive (true);
		poke.GetComponent<Animator> ().Play ("Poke");
	}
}
