using System.Net.Sockets;
using ChartboostSDK;
using Kogarasi.WebView;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>What goes through an account on the account server stand-in.</summary>
public class AccountTests {
    [Fact]
    public void Signing_in_on_the_web_view_opened_again_saves_the_token_and_shows_the_account() {
        Play.Start();
        Play.Do("click btn_BitCoin");
        // The first pass has no account, so btn_BitCoin opens the web view in the game rather than
        // printing an open command; the view found here is reused for the sign-in below.
        WebViewBehavior view = (WebViewBehavior)Object.FindObjectOfType(typeof(WebViewBehavior));
        System.Threading.Thread.Sleep(200);// the person looks at the page before closing it
        Assert.DoesNotContain("Panel_Web", Play.Do("click btn_CloseWeb", "show"));
        Assert.False(view.visible);
        // Closing the page must leave nothing listening on local port 8080. TcpClient's
        // constructor connects at once, so a refused connection throws SocketException.
        Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 8080));

        Play.Do("click btn_tornefen");
        // NewAccount builds the same oauth path, but with a random GUID in place of the device
        // identifier.
        Assert.Equal(Scenes.serverUrl + "oauth/1/" + SystemInfo.deviceUniqueIdentifier, view.url);
        Assert.True(view.visible);
        string screen = Play.Do("signin", "wait 0.5", "show");
        Assert.Contains("tx_Connected: pig", screen);
        Assert.Contains("Panel_GameStart/Panel_Gem/tx_Gem: 5", screen);
        Assert.Contains("btn_BitCoin/tx_BitCoin: 0", screen);
        Assert.DoesNotContain("Panel_Web", screen);
        Assert.NotEqual("", SaveData.ins().SaveToken);
    }

    [Fact]
    public void With_an_account_the_buttons_open_the_home_and_earnings_pages() {
        // NewAccount turns off redirects so it can read the token from the query of the Location
        // header, taking the text after '='.
        string token = Play.NewAccount();
        Play.Start(token);
        string output = Play.Do("click btn_tornefen", "click btn_BitCoin");
        // With a token, both buttons print an open command for a tokenLogin URL instead of showing
        // the web view.
        Assert.Contains("open " + Scenes.serverUrl + "tokenLogin/" + token + "/home/", output);
        Assert.Contains("open " + Scenes.serverUrl + "tokenLogin/" + token + "/earnings/", output);
    }

    [Fact]
    public void A_saved_token_restores_the_account_and_an_unknown_one_does_not() {
        Play.Start(Play.NewAccount());
        string screen = Play.Do("show");
        Assert.Contains("tx_Connected: pig", screen);
        Assert.Contains("Panel_GameStart/Panel_Gem/tx_Gem: 5", screen);
        Assert.True(GameUI.ins.finishSignUp);
        // Boot clears GameManager's instance and the engine, so finishSignUp here reflects only
        // the unknown token.
        Play.Start("unknown");
        Assert.DoesNotContain("tx_Connected", Play.Do("show"));
        Assert.False(GameUI.ins.finishSignUp);
    }

    [Fact]
    public void The_ad_chain_shows_an_ad_before_the_level_completes() {
        Play.Start();
        Play.Do("click btn_Start");
        Advertisement.LoadTestAd();
        Play.PlayLevel(0, "l");
        // Without an account, the test ad is no longer ready after the level, and the money panel
        // is showing.
        Assert.False(Advertisement.isReady(null));
        Assert.True(Play.UI("Panel_Popup/ResultWindow/Panel_MoneySattled").activeSelf);

        Play.Start(Play.NewAccount());
        Play.Do("click btn_Start");
        Advertisement.LoadTestAd();
        Chartboost.LoadTestAd();
        Play.PlayLevel(0, "l");
        // With an account, the Chartboost interstitial is gone after the level while the Unity ad
        // is still ready; Show then consumes it.
        Assert.False(Chartboost.hasInterstitial(CBLocation.Default));
        Assert.True(Advertisement.isReady(null));
        Advertisement.Show(null, null);
    }

    [Fact]
    public void Retry_spends_the_gems_on_the_server_and_restarts_the_level() {
        Play.Start(Play.NewAccount());
        Play.Do("click btn_Start", "click btn_TapToStart", "wait 1.3", "coin", "hit");
        string screen = Play.Do("click btn_RetryLevel", "wait 0.1", "show");
        Assert.Contains("Panel_Popup/btn_TapToStart [button]", screen);
        Assert.DoesNotContain("Panel_GameOver", screen);
        // One retry costs two gems and clears the coins: 5 becomes 3.
        Assert.Equal(3, Play.GM.gem);
        Assert.Equal(0, Play.GM.coin);

        // A second retry takes the gems from 3 to 1. With 1 gem, the third retry leaves the game
        // over panel and its retry button in place.
        Play.Do("click btn_TapToStart", "hit", "click btn_RetryLevel", "wait 0.1", "click btn_TapToStart", "hit");
        Assert.Equal(1, Play.GM.gem);
        Assert.Contains("Panel_GameOver/btn_RetryLevel [button]", Play.Do("click btn_RetryLevel", "wait 0.1", "show"));
    }

    [Fact]
    public void Rewards_are_asked_for_at_level_end_and_game_over() {
        Play.Start(Play.NewAccount());
        Play.Do("click btn_Start");
        Play.PlayLevel(2, "m");
        Assert.Contains("img_EarnMoney/Text: 4", Play.Do("show"));
        Play.Do("click btn_NextLevel", "wait 3", "click btn_TapToStart", "wait 1.3", "coin", "hit", "wait 0.1");
        // The 4 shown at level end in the m tunnel is credited to BitCoin once the next level ends
        // in a hit.
        Assert.Equal(4, Play.GM.BitCoin);
        Assert.False(Play.UI("Panel_Popup/ResultWindow/Panel_MoneySattled/img_EarnMoney").activeSelf);
    }

    [Fact]
    public void A_receipt_goes_to_the_server_or_is_kept_when_it_cannot_be_reached() {
        Play.Start(Play.NewAccount());
        WebViewCheck.ins.SendReceipt(10, "order,1");
        Play.Do("wait 0.1");
        // A receipt the server accepts is not kept, and the gem count stays at 5.
        Assert.False(SaveData.ins().CheckReceiptInList("order,1,10"));
        Assert.Equal(5, Play.GM.gem);
        // Nothing listens on port 1, so the send fails. The receipt is kept as the order text, a
        // comma, then the amount: "order,2" and 10 give "order,2,10".
        WebViewCheck.ins.tornefenUrl = "http://127.0.0.1:1/api/";
        WebViewCheck.ins.SendReceipt(10, "order,2");
        Play.Do("wait 0.1");
        Assert.True(SaveData.ins().CheckReceiptInList("order,2,10"));
    }

    [Fact]
    public void Signed_in_the_shop_opens_with_the_gems_and_a_purchase_is_not_paid() {
        Play.Start(Play.NewAccount());
        Assert.Contains("Panel_Shop/Panel_Gem/tx_Gem: 5", Play.Do("click btn_MenuShop", "show"));
        Assert.Contains("store: gems_10 not paid", Play.Do("click btn_Buy"));
        Assert.Equal(5, Play.GM.gem);
        Play.Do("click btn_Back");
        Assert.False(Play.UI("Panel_Shop").activeSelf);
    }
}
