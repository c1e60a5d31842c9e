/*
 * Links the game to a web service. It opens service pages in the browser using the saved token and
 * shows the login page in an embedded web view. A background HttpListener waits for the login
 * redirect and takes the token from it. Update then finishes the work on the main thread by saving
 * the token and checking it. Coroutines send GET or POST requests built from the saved token and
 * route the JSON replies, by a tag, to the ads chain, GameManager, ResultUI or the saved receipt
 * list.
 */
using UnityEngine;
using System.Collections;
using System.Net;
using Kogarasi.WebView;
using UnityEngine.UI;

#pragma warning disable 0414


/// <summary>
/// Passed to the web view at login; its load events have no effect.
/// </summary>
class WebViewCallbackTest : IWebViewCallback
	{
	    public void onLoadStart(string url) {

		}

	    public void onLoadFinish(string url) {

		}

	    public void onLoadFail(string url) {
		
		}
	}

public class WebViewCheck : MonoBehaviour{
	public string tornefenUrl = "http://www.tornefen.com/api/";
	[System.NonSerialized]
	public WebViewBehavior webview;
	private WebViewCallbackTest m_callback;
	/// <summary>
	/// Written by the listener thread and read on the main thread only after shouldCloseWebView is
	/// set.
	/// </summary>
	private string token = string.Empty;
	//ネット通信はWEBVIEWとは非同期なのでサブスレッドで実行
	HttpListener listener;
	System.Threading.Thread thr;
	public GameManager gameManagerScript;
	public ResultUI resultUI;
	/// <summary>
	/// Set by the listener thread once a token arrives; Update clears it and runs
	/// closeWebviewDelegate on the main thread.
	/// </summary>
	bool shouldCloseWebView;
	public static WebViewCheck ins;

	/// <summary>
	/// Action here is the nested delegate type declared below, not System.Action. The empty initial
	/// bodies let these events be invoked with no subscribers.
	/// </summary>
	public static Action OnSendReward = delegate() {
	
		};	

	public static System.Action<int,int> OnSendCurrancyInfo = delegate(int a, int b) {

		};	

	public static Action OnSendSignUp = delegate() {

		};	

	public static Action OnSendNotSignUp = delegate() {

		};	

	public delegate void Action ();     // デリゲート型宣言

	void Awake(){
		ins = this;
	}

	void Start () {
		m_callback = new WebViewCallbackTest();
		webview = GetComponent<WebViewBehavior>();
	}

	//load tornefen main page
	public void LoadMainPage(){
		Application.OpenURL (tornefenUrl+"tokenLogin/"+SaveData.ins().SaveToken+"/home/");
	}

	public void LoadAccountPage(){
		Application.OpenURL(tornefenUrl+"tokenLogin/"+SaveData.ins().SaveToken+"/earnings/");
	}

	//load tornefen log in page
	public void LoadLoginPage(){
		if(webview != null){
			webview.setCallback(m_callback);
			webview.LoadURL(tornefenUrl+"oauth/1/"+GetDeviceID());
			webview.SetVisibility(true);			
			webview.SetMargins(0, 130, 0, 0);
			// A listener left waiting from an earlier attempt is reused, so a second thread is
			// never started while one is alive.
			if(thr == null || !thr.IsAlive) GetLink();//the listener still waiting takes the redirect
			GameUI.ins.ShowPanelWeb(true);
		}
	}

	void Update(){
			
		if(shouldCloseWebView){
			shouldCloseWebView = false;
			closeWebviewDelegate();
		}
	}

	//daemon process
	void GetLink(){
		thr = new System.Threading.Thread (ListenForToken);
		// A background thread does not keep the process running when the game quits.
		thr.IsBackground = true;//★★★必要★★★スレッドをバックグラウンド化（Unity終了後も残る対策）
		thr.Start ();
	}

	void ListenForToken(){
		//リスナー立ち上げ
		listener = new HttpListener ();//インスタンス化
		listener.Prefixes.Add ("http://*:8080/");//接続許可するurlの登録
		listener.Start ();//リスナーの起動
	
		//ブラウザから接続要求を受け付け＆取得する
		HttpListenerContext context;
		try {
			context = listener.GetContext ();
			//端末内（ループバック）以外からの接続は受け付けない
			while (!IPAddress.IsLoopback (context.Request.RemoteEndPoint.Address)) {
				context.Response.StatusCode = 403;
				context.Response.Close ();
				context = listener.GetContext ();
			}
		} catch (HttpListenerException) {
			return;//CloseListener stopped it
		} catch (System.ObjectDisposedException) {
			return;//stopped before GetContext, or on a runtime that reports it so
		}
		// The token is the text after the first '='. For example, a URL ending in ?k=abc gives
		// abc; with several '=' only the piece between the first and second is kept.
		var str = context.Request.Url.ToString ().Split (new char[]{ '=' });
		token = str [1];
		// Each listener serves one token. The thread then ends, so the next LoadLoginPage starts a
		// new one.
		listener.Close ();
		shouldCloseWebView = true;

	}

	//the page closed before the redirect: stop waiting for it, LoadLoginPage listens again
	public void CloseListener(){
		if(listener != null && listener.IsListening){
			listener.Close();
			// Waits until the listener thread has exited, so a later LoadLoginPage sees it as not
			// alive.
			thr.Join();
		}
	}

	//close callback
	void closeWebviewDelegate(){
		SaveData.ins().SaveToken = token;
		CheckToken ();
		GameUI.ins.closeInAppBrowserPane ();
	}

	public void CheckToken(){
		// Element 0 is the URL and element 1 is the tag that GetContent switches on.
		object[] parms = new object[2]{tornefenUrl+"tokenLogin/"+SaveData.ins().SaveToken,"token"};
		StartCoroutine("GetContent",parms);
	}

	public void CheckGems(string spendGems){
		object[] parms = new object[2]{tornefenUrl+"spendGems/"+SaveData.ins().SaveToken+"/"+spendGems,"gems"};
		StartCoroutine("GetContent",parms);
	}

	public void RequestReward(string level , string multiplier, string coins){
		object[] parms = new object[2]{tornefenUrl+"requestReward/"+SaveData.ins().SaveToken+"/"+level+"/"+multiplier+"/"+coins,"coins"};
		StartCoroutine("GetContent",parms);
	}

	public void SendReceipt(int addNum,string receipt){
		string buyPlatform = "android";
		// The third element is the gem count credited if the server accepts the receipt.
		object[] parms = new object[]{tornefenUrl+"validatePurchase/"+SaveData.ins().SaveToken+"/"+buyPlatform , receipt, addNum};
		StartCoroutine("PostContent", parms);
	}


	//自作コルーチン content
	IEnumerator GetContent(object[] parms){
		WWW data = new WWW (parms[0].ToString());
		yield return data;
		// A GET that fails with a network error changes nothing.
		if (data.error == null) {
			JSONObject obj = new JSONObject(data.text);

			switch(parms[1].ToString()){
			case "token":
				// The server's chain is appended first. If the status is not 1, sign-up is marked
				// unfinished and the default chain is appended after it.
				AdsManager.ins.setAdsChain (obj["adsChain"]);
				if(obj["s"].n != 1 ){
					GameUI.ins.finishSignUp = false;
					AdsManager.ins.setDefaultAdsChain();
				}else{
					SaveData.ins().SaveToken = obj["token"].str;
					SaveData.ins().SaveNickname = obj["nick"].str;
					GameUI.ins.setTx_ConnectedText (obj["nick"].str);		
					GameUI.ins.finishSignUp = true;
					int gems = (int)obj["gems"].n;
					gameManagerScript.gem = gems;
					gameManagerScript.UpdateGem (gems);
					gameManagerScript.BitCoin = (int)obj["credit"].n;
					gameManagerScript.UpdateBitCoin(gameManagerScript.BitCoin);
				}
				break;
			case "gems":
				if(obj["s"].n != 1 ){
					if(obj["err"].str == "INSUFFICIENT_GEMS"){
					}
				}else{
					GameManager.ins ().UpdateGem ((int)obj["gems"].n);		
				}
				break;
			case "coins":
				resultUI.SetRewardInfo ((int)obj["s"].n, (int)obj["reward"].n);
				break;
			case "condition":
				break;
			}

		}
	}

	IEnumerator PostContent(object[] parms){

		// The "receipt,addNum" string keys the saved receipt list. It is removed after a status of
		// 1 and saved after a network error; any other status leaves the list unchanged.
		string receiptInfo = parms [1].ToString()+","+ parms [2].ToString();

		WWWForm form = new WWWForm();
		form.AddField("receipt", parms[1].ToString());
		WWW www = new WWW(parms[0].ToString(),form);
		yield return www;

		if (www.error == null) {
			JSONObject json = new JSONObject (www.text);
			if (json ["s"].n == 1) {
				// parms[2] is the boxed int addNum, so the cast unboxes it.
				GameManager.ins ().UpdateGem ((int)parms[2]);
				bool inList = SaveData.ins().CheckReceiptInList(receiptInfo);
				if(inList){
					SaveData.ins().RemoveReceipts(receiptInfo);
				}
			}
		}else{
			bool inList = SaveData.ins().CheckReceiptInList(receiptInfo);
			if(!inList){
				SaveData.ins().SaveReceipts(receiptInfo);
			}
		}
	}
		
	public string GetDeviceID(){
		return SystemInfo.deviceUniqueIdentifier;
	}

	void OnApplicationQuit(){
		try {
			// If no login was ever started, thr is null, and the resulting exception is caught
			// here.
			thr.Abort ();
		} catch (System.Exception) {
		}
	}


}
