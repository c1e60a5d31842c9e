// Plain stand-in for the game's account server (a game's server, not to be had here). It answers
// the requests WebViewCheck makes, on 127.0.0.1, with accounts kept in memory:
//   GET  api/oauth/1/{deviceId}                 sign-in: makes the device's account, redirects to
//                                               http://localhost:8080/?token=...
//   GET  api/tokenLogin/{token}                 s 1, token, nick, gems, credit, adsChain; s 0 and
//                                               adsChain for an unknown token
//   GET  api/spendGems/{token}/{n}              s 1 and the gems left, or s 0, INSUFFICIENT_GEMS
//   GET  api/requestReward/{token}/{level}/{multiplier}/{coins}
//                                               s 1 and reward = coins x multiplier (none for a
//                                               game over's -1), added to the credit
//   POST api/validatePurchase/{token}/{platform} billing: always unpaid (s 0)
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public class AccountServer {
    class Account {
        public string token, nick;
        public int gems = 5, credit;
    }

    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();

    public AccountServer(int port) {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/api/");
    }

    public static void Main(string[] args) {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
        new AccountServer(port).Start();
        Console.WriteLine("account server on http://127.0.0.1:" + port + "/api/");
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start() {
        listener.Start();
        new Thread(() => {
            while (listener.IsListening) {
                HttpListenerContext context;
                try {
                    context = listener.GetContext();
                } catch (HttpListenerException) {
                    return;
                }
                lock (accounts) Answer(context);
            }
        }) { IsBackground = true }.Start();
    }

    void Answer(HttpListenerContext context) {
        string[] parts = context.Request.Url.AbsolutePath.Substring("/api/".Length).Split('/');
        Account account;
        accounts.TryGetValue(parts.Length > 1 ? parts[1] : "", out account);
        object answer;
        switch (parts[0]) {
            case "oauth":
                string device = parts[2];
                if (!accounts.TryGetValue("device:" + device, out account)) {
                    account = new Account { token = Guid.NewGuid().ToString("N"), nick = "pig" + (accounts.Count / 2 + 1) };
                    accounts[account.token] = accounts["device:" + device] = account;
                }
                context.Response.Redirect("http://localhost:8080/?token=" + account.token);
                context.Response.Close();
                return;
            case "tokenLogin":
                object[] adsChain = { new { ad = "ChartboostAds", pct = 0.8 }, new { ad = "GoogleAds", pct = 0.8 } };
                answer = account == null
                    ? (object)new { s = 0, adsChain = new object[0] }
                    : new { s = 1, account.token, account.nick, account.gems, account.credit, adsChain };
                break;
            case "spendGems":
                int spend = int.Parse(parts[2]);
                if (account == null || account.gems < spend) {
                    answer = new { s = 0, err = "INSUFFICIENT_GEMS" };
                } else {
                    account.gems -= spend;
                    answer = new { s = 1, account.gems };
                }
                break;
            case "requestReward":
                int multiplier = int.Parse(parts[3]), reward = multiplier < 0 ? 0 : int.Parse(parts[4]) * multiplier;
                if (account != null) account.credit += reward;
                answer = new { s = account == null ? 0 : 1, reward = account == null ? 0 : reward };
                break;
            case "validatePurchase":
                answer = new { s = 0, err = "NOT_PAID" };
                break;
            default:
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
        }
        byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
