/*
 * Drives the game's menus and HUD. A single instance is stored in the static ins, and Awake fills
 * its fields with child objects found by fixed path names, so the scene hierarchy must match those
 * names. Every button sends its click to OnButtonClick through EventTriggerListener. A round moves
 * from the start panel's btn_Start to the tap-to-start button, which sets GameManager to playing
 * and activates the pig and the pipe spawner. ShowGameOver then offers a restart back to the menu
 * or a paid retry, and the finishSignUp flag decides whether the web buttons, shop and retry go
 * beyond the login step.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GameUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; other scripts such as Timer reach the UI through it, so it is null until
    /// this object's Awake has run.
    /// </summary>
    public static GameUI ins;

    /// <summary>
    /// True once the account link is done; gates the web pages, the shop, the retry and the
    /// connected-name label.
    /// </summary>
    public bool finishSignUp;

    Transform panel_Level;
    Text tx_Level;
    Text tx_Coin;
    Text tx_Score;
    Transform panel_Score;

    /*GameStart*/
    Transform panel_GameStart;
    Button btn_tornefen;
    Button btn_Start;
    Button btn_BitCoin;
    Text tx_BitCoin;
    Button btn_TapToStart;

    Text tx_MenuGems1;
    Transform panel_Gem1;
    Button btn_MenuShop1;

    /*GameOver*/
    Transform panel_GameOver;
    Text tx_CurrentLevel;
    Text tx_GameoverScore;
    Button btn_Restart;
    Button btn_RetryLevel;
    Text tx_RetryLevelCost;
    /// <summary>
    /// Gem cost captured when the game-over panel opens, and compared against the gem count on
    /// retry; it stays 0 until ShowGameOver first runs.
    /// </summary>
    int retryCost;

    Text tx_MenuGems2;
    Transform panel_Gem2;
    Button btn_MenuShop2;

    Image img_GameOver;
    /// <summary>
    /// One WaitForSeconds instance reused by each splash run instead of allocating a new one.
    /// </summary>
    WaitForSeconds splashWaitTime = new WaitForSeconds(3);

    Transform panel_Shop;
    Transform splashScreen;
    
    Transform resultWindow;

    Transform panel_Web;
    Button btn_CloseWeb;
    Text tx_Connected;

    Transform exitWindow;
    Button btn_ExitConfirm;
    Button btn_ExitCancel;

    Transform warningWindow;
    Button btn_Back;
    Text tx_WarnMsg;

    void Awake()
    {   
        ins = this;
        
        /*HUD*/
        tx_Level = transform.Find("Panel_HUD/Panel_Level/tx_Level").GetComponent<Text>();
        panel_Level = transform.Find("Panel_HUD/Panel_Level");
        tx_Coin = transform.Find("Panel_HUD/tx_Coin").GetComponent<Text>();         
        tx_Score = transform.Find("Panel_HUD/Panel_Score/tx_Score").GetComponent<Text>();
        panel_Score = transform.Find("Panel_HUD/Panel_Score");
        panel_Shop = transform.Find("Panel_Shop");
        
        /*SplashScreen*/
        splashScreen = transform.Find("Panel_Popup/SplashScreen");
        
        /*GameStart*/
        panel_Gem1 = transform.Find("Panel_Popup/Panel_GameStart/Panel_Gem");
        btn_MenuShop1 = transform.Find("Panel_Popup/Panel_GameStart/Panel_Gem/btn_MenuShop").GetComponent<Button>();
        tx_MenuGems1 = transform.Find("Panel_Popup/Panel_GameStart/Panel_Gem/tx_Gem").GetComponent<Text>();       
        EventTriggerListener.Get(btn_MenuShop1.gameObject).onClick = OnButtonClick;

        btn_tornefen = transform.Find("Panel_Popup/Panel_GameStart/btn_tornefen").GetComponent<Button>();
        EventTriggerListener.Get(btn_tornefen.gameObject).onClick = OnButtonClick;
        
        btn_Start = transform.Find("Panel_Popup/Panel_GameStart/btn_Start").GetComponent<Button>();
        EventTriggerListener.Get(btn_Start.gameObject).onClick = OnButtonClick;

        btn_BitCoin = transform.Find("Panel_Popup/Panel_GameStart/btn_BitCoin").GetComponent<Button>();
        EventTriggerListener.Get(btn_BitCoin.gameObject).onClick = OnButtonClick;
        tx_BitCoin = transform.Find("Panel_Popup/Panel_GameStart/btn_BitCoin/tx_BitCoin").GetComponent<Text>();

        btn_TapToStart = transform.Find("Panel_Popup/btn_TapToStart").GetComponent<Button>();
        EventTriggerListener.Get(btn_TapToStart.gameObject).onClick = OnButtonClick;       
        
        /*GameOver*/
        tx_CurrentLevel = transform.Find("Panel_Popup/Panel_GameOver/img_Level/Text").GetComponent<Text>();
        tx_GameoverScore = transform.Find("Panel_Popup/Panel_GameOver/img_Score/Text").GetComponent<Text>();

        btn_RetryLevel = transform.Find("Panel_Popup/Panel_GameOver/btn_RetryLevel").GetComponent<Button>();
        EventTriggerListener.Get(btn_RetryLevel.gameObject).onClick = OnButtonClick;
        tx_RetryLevelCost = transform.Find("Panel_Popup/Panel_GameOver/btn_RetryLevel/tx_RetryLevelCost").GetComponent<Text>();

        btn_Restart = transform.Find("Panel_Popup/Panel_GameOver/btn_Restart").GetComponent<Button>();
        EventTriggerListener.Get(btn_Restart.gameObject).onClick = OnButtonClick;

        panel_Gem2 = transform.Find("Panel_Popup/Panel_GameOver/Panel_Gem");
        btn_MenuShop2 = transform.Find("Panel_Popup/Panel_GameOver/Panel_Gem/btn_MenuShop").GetComponent<Button>();
        tx_MenuGems2 = transform.Find("Panel_Popup/Panel_GameOver/Panel_Gem/tx_Gem").GetComponent<Text>();       
        EventTriggerListener.Get(btn_MenuShop2.gameObject).onClick = OnButtonClick;
        
        panel_GameStart = transform.Find("Panel_Popup/Panel_GameStart");
        panel_GameOver = transform.Find("Panel_Popup/Panel_GameOver");
        img_GameOver = panel_GameOver.transform.Find("FadeImage").GetComponent<Image>();

        /*Exit Game */
        exitWindow = transform.Find("Panel_Popup/ExitWindow");
        btn_ExitConfirm = transform.Find("Panel_Popup/ExitWindow/btn_ExitConfirm").GetComponent<Button>();
        EventTriggerListener.Get(btn_ExitConfirm.gameObject).onClick = OnButtonClick;
        btn_ExitCancel = transform.Find("Panel_Popup/ExitWindow/btn_ExitCancel").GetComponent<Button>();
        EventTriggerListener.Get(btn_ExitCancel.gameObject).onClick = OnButtonClick;
       
        // Seeds the coin text from GameManager during Awake, so GameManager.ins() must already be
        // usable at this point.
        tx_Coin.text = GameManager.ins().coin.ToString();
        
        /*Result Window*/
        resultWindow = transform.Find("Panel_Popup/ResultWindow");

        /*Web Pane*/
        panel_Web = transform.Find("Panel_Web");
        btn_CloseWeb = transform.Find("Panel_Web/btn_CloseWeb").GetComponent<Button>();
        EventTriggerListener.Get(btn_CloseWeb.gameObject).onClick = OnButtonClick;
        tx_Connected = transform.Find("Panel_Popup/Panel_GameStart/tx_Connected").GetComponent<Text>();
        
        /*Game start UI*/
        ShowGameStartUI(true);

        /*Warning Window*/
        warningWindow = transform.Find("Panel_Popup/WarnWindow");
        btn_Back = transform.Find("Panel_Popup/WarnWindow/btn_Back").GetComponent<Button>();
        EventTriggerListener.Get(btn_Back.gameObject).onClick = OnButtonClick;
        tx_WarnMsg = transform.Find("Panel_Popup/WarnWindow/Text").GetComponent<Text>();
    }

    void Start()
    {
    }    

    /// <summary>
    /// Single handler for every button: the clicked object is compared with each button in
    /// independent ifs, and the click sound plays after whichever branch ran, including clicks that
    /// a branch's condition refused.
    /// </summary>
    void OnButtonClick(GameObject go)
    {   
        if (go == btn_tornefen.gameObject)
        {
           // Signed-in players get the main page and others the login page; the BitCoin button
           // below follows the same rule with the account page.
           if(finishSignUp) WebViewCheck.ins.LoadMainPage();
           else WebViewCheck.ins.LoadLoginPage();
        }

        if (go == btn_BitCoin.gameObject)
        {
            if(finishSignUp) WebViewCheck.ins.LoadAccountPage();
           else WebViewCheck.ins.LoadLoginPage(); 
        }

        if (go == btn_MenuShop1.gameObject || go == btn_MenuShop2.gameObject) ShowShopPanel(true);
        
        if (go == btn_Start.gameObject)
        {   
            // Moves from the menu to a waiting state with the HUD shown and tap-to-start visible;
            // difficulty and level music are set here, before play begins.
            ShowGameStartUI(false);
            ShowTapToStartBtn(true);

            GameManager.ins().UpdateDifficulty_new();
            SoundManager.ins.PlayLevelMusic(GetLevel());
        }

        if (go == btn_TapToStart.gameObject)
        {   
            // The round actually begins here: the state switches to playing, which Timer watches,
            // then the pig and pipe spawner are enabled and the level banner animates.
            ShowTapToStartBtn(false);
            GameManager.ins().GameState = GameManager.GAMESTATES.GAMESTATE_PLAYING;
            GameManager.ins().ActivePig();
            GameManager.ins().ActivePipeSpawner();
            UpdateLevelText();
        }

        if (go == btn_Restart.gameObject )
        {
            // Resets the level and returns to the start menu, so the player has to press Start and
            // tap again.
            GameManager.ins().ResetLevel();
            panel_GameOver.gameObject.SetActive(false);
            ShowGameStartUI(true);
        }

        // The retry only runs with enough gems for its cost and a linked account. Otherwise the
        // click does nothing apart from the sound.
        if (go == btn_RetryLevel.gameObject && GameManager.ins().gem >= retryCost && finishSignUp)
        {
            // Sends the cost to the web side as a string, clears the coin count and the pig, and
            // goes straight back to tap-to-start without showing the menu.
            WebViewCheck.ins.CheckGems(retryCost.ToString());
            GameManager.ins().coin = 0;
            GameManager.ins().UpdateCoin(0);
            GameManager.ins().ResetPig();
            panel_GameOver.gameObject.SetActive(false);
            ShowTapToStartBtn(true);
        }

        if (go == btn_CloseWeb.gameObject)
        {
            // Detaches the web listener before the view is hidden.
            WebViewCheck.ins.CloseListener();
            closeInAppBrowserPane();
        }

        if (go == btn_Back.gameObject)
        {
            WarningContent(false);
        }

        if (go == btn_ExitConfirm.gameObject)
        {
            Application.Quit();
        }

        if(go == btn_ExitCancel.gameObject)
        {
            exitWindow.gameObject.SetActive(false);
        }
        SoundManager.ins.buttonEfxSource.Play();
    }

    /// <summary>
    /// Hides both the web view and its panel; after a completed sign-up it also shows the saved
    /// nickname in the connected label on the start menu.
    /// </summary>
    public void closeInAppBrowserPane()
    {
        WebViewCheck.ins.webview.SetVisibility(false);
        panel_Web.gameObject.SetActive(false);
        if(finishSignUp)
        {
            tx_Connected.gameObject.SetActive(true);
            tx_Connected.text = SaveData.ins().SaveNickname;
        }
    }

    /// <summary>
    /// Any non-empty text shows the label, and an empty string hides it.
    /// </summary>
    public void setTx_ConnectedText(string text)
    {
        tx_Connected.text = text;

        if (text != string.Empty)
            tx_Connected.gameObject.SetActive(true);
        else
            tx_Connected.gameObject.SetActive(false);
    }

    public void UpdateCoinUI(int nowCoin)
    {
        tx_Coin.text = nowCoin.ToString();
    }

    public void UpdateScoreUI(int nowScore)
    {
        tx_Score.text = nowScore.ToString();
    }

    /// <summary>
    /// The gem count appears on both the start and game-over panels, so both labels change
    /// together.
    /// </summary>
    public void UpdateGemUI(int nowGem)
    {
        tx_MenuGems1.text = nowGem.ToString();
        tx_MenuGems2.text = nowGem.ToString();
    }
    
    public void UpdateBitCoinUI(int nowBitCoin)
    {   
        tx_BitCoin.text = nowBitCoin.ToString();
    }

    /// <summary>
    /// For level 3 this shows "level 3", then replays the ShowLevel state on the level panel's
    /// Animator.
    /// </summary>
    public void UpdateLevelText()
    {
        tx_Level.text = "level "+GetLevel().ToString();
        Animator anim = panel_Level.GetComponent<Animator>();
        anim.Play("ShowLevel");
    }

    /// <summary>
    /// Must be started with StartCoroutine. It fades the logo in over 3 seconds, waits 3, fades the
    /// logo out over 2 and the overlay over 1, then deactivates the splash, about 6 seconds in all;
    /// the last steps run in tween callbacks after the coroutine has returned.
    /// </summary>
    public IEnumerator ShowSplashScreen()
    {
        splashScreen.gameObject.SetActive(true);
        Image panel_splash = splashScreen.transform.Find("Img_FlappyPig").GetComponent<Image>();
        Image splashFadeImg = splashScreen.transform.Find("FadeImage").GetComponent<Image>();
        panel_splash.DOFade(1,3);
        yield return splashWaitTime;
        panel_splash.DOFade(0,2).OnComplete(
                    delegate(){
                        splashFadeImg.DOFade(0, 1).OnComplete(
                            delegate(){
                               splashScreen.gameObject.SetActive(false);
                            }
                        );
                    }
                );
    }

    /// <summary>
    /// Start menu and in-game HUD alternate: showing the menu hides the coin text and score panel,
    /// and hiding it shows them.
    /// </summary>
    public void ShowGameStartUI(bool show)
    {
        if (show)
        {   
            tx_Coin.gameObject.SetActive(false);
            panel_Score.gameObject.SetActive(false); 
            panel_GameStart.gameObject.SetActive(true);
        }
        else
        {   
            tx_Coin.gameObject.SetActive(true);
            panel_Score.gameObject.SetActive(true); 
            panel_GameStart.gameObject.SetActive(false);
        }
    }

    /*Flash to start*/
    public void ShowTapToStartBtn(bool show)
    {
        btn_TapToStart.gameObject.SetActive(show);
    }

    public void ShowResultWindow()
    {
        resultWindow.gameObject.SetActive(true);
        resultWindow.GetComponent<ResultUI>().PlayCurtainAnim(true);
    }

    /// <summary>
    /// Resets the fade image to transparent black and fades it to opaque over 3 seconds. The shown
    /// score adds the banked total to the current level's score, so 120 and 35 show 155.
    /// </summary>
    public void ShowGameOver()
    {   
        img_GameOver.color = new Color(0,0,0,0);
        img_GameOver.DOFade(1, 3);
        panel_GameOver.gameObject.SetActive(true);
        retryCost = GameManager.ins().retryLevelCost;
        tx_RetryLevelCost.text = retryCost.ToString();
        tx_CurrentLevel.text = GetLevel().ToString();
        tx_GameoverScore.text = (GameManager.ins().totalScore+GameManager.ins().currentLevelScore).ToString();
    }

    public void ShowPanelWeb(bool show)
    {
        panel_Web.gameObject.SetActive(show);
    }

    public void ShowExitWindow()
    {
        exitWindow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Opening needs finishSignUp, otherwise the warning window is shown instead; closing never
    /// checks the flag.
    /// </summary>
    public void ShowShopPanel(bool show)
    {
        if (show)
        {   
            if(finishSignUp) panel_Shop.gameObject.SetActive(true);
            else WarningContent(true, "Please connect to your torneFen account first!");
        }
        else
        {
            panel_Shop.gameObject.SetActive(false);
        }
    }

    public void ShowTornefenBtn(bool show)
    {
        if (show)
            btn_tornefen.gameObject.SetActive(true);
        else
            btn_tornefen.gameObject.SetActive(false);
    }

    /*WarnContent*/
    public void WarningContent(bool show, string msg = null)
    {
        // The message is written only when showing; hiding leaves the previous text in place.
        if (show)
        {   
            warningWindow.gameObject.SetActive(true);
            tx_WarnMsg.text = msg;
        }   
        else
        {
            warningWindow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the level from GameManager on every call rather than caching it.
    /// </summary>
    int GetLevel()
    {   
        return  GameManager.ins().getCurrentLevel();
    }
}
