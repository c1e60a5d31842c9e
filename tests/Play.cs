using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A play session of the example's scenes driven by its commands, with its own PlayerPrefs file and
/// the account server stand-in on its own port.
/// </summary>
static class Play {
    static Play() {
        new AccountServer(8095).Start();
        Scenes.serverUrl = "http://127.0.0.1:8095/api/";
    }

    public static GameManager GM { get { return GameManager.ins(); } }

    /// <summary>Loads the splash scene with that saved token; no frame has run yet.</summary>
    public static void Boot(string token = "") {
        Engine.Reset();
        typeof(GameManager).GetField("pIns", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerPrefs.path = NewFile();
        SaveData.ins().SaveToken = token;
        Player.Start();
    }

    /// <summary>Boots and waits until the game scene shows its menu.</summary>
    public static void Start(string token = "") {
        Boot(token);
        Do("wait 4");
    }

    /// <summary>Runs the commands; returns what they printed.</summary>
    public static string Do(params string[] commands) {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try {
            foreach (string command in commands) output.Write(Player.Do(command));
        } finally {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>From btn_TapToStart, takes that many coins, and ends the level in that tunnel's bonus.</summary>
    public static string PlayLevel(int coins, string tunnel) {
        string output = Do("click btn_TapToStart");
        for (int i = 0; i < coins; i++) output += Do("wait 1.3", "coin");
        return output + Do("wait " + (20.1 - 1.3 * coins), "wait 3.1", "bonus " + tunnel, "wait 1.1");
    }

    /// <summary>The object at that path under the canvas.</summary>
    public static GameObject UI(string path) {
        return Engine.objects.First(go => go.name == "Canvas").transform.Find(path).gameObject;
    }

    public static GameObject Named(string name) {
        return Engine.objects.First(go => go.name == name);
    }

    public static string NewFile() {
        return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    }

    /// <summary>Signs a new device in at the server; its token.</summary>
    public static string NewAccount() {
        using (HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })) {
            return client.GetAsync(Scenes.serverUrl + "oauth/1/" + Guid.NewGuid()).Result.Headers.Location.Query.Split('=')[1];
        }
    }
}
