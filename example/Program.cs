// The Unity player's part (Unity cannot be had here): loads scene 0, runs frames at 60 a second and
// takes typed input, one command a line (README lists them), until the game quits or input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Kogarasi.WebView;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Feeds text commands to the engine: Start registers the scenes and builds level 0, then each Do
/// call applies one command and steps the frames it needs.
/// </summary>
public static class Player {
    public static void Start() {
        Scenes.Register();
        Engine.LoadLevel(0);
    }

    /// <summary>Carries out one command; returns what it prints.</summary>
    public static string Do(string line) {
        // The line splits into at most two pieces, so the argument keeps its own spaces, as
        // receipt text needs; trimming first stops leading blanks from giving an empty command.
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1] : "";
        // This is null while no active object is tagged Player, as in the splash level; coin, hit
        // and bonus then report that they have nothing to act on.
        GameObject pig = Active(go => go.tag == "Player");
        switch (words[0]) {
            case "":
                return "";
            case "click":
                GameObject button = Active(go => go.name == arg && go.GetComponent<Button>() != null);
                if (button == null) return "no active button " + arg + "\n";
                button.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
                break;
            case "tap":
                // The touch lasts exactly one frame, so scripts see one Began touch and nothing
                // held afterwards.
                Input.currentTouches.Add(new Touch { phase = TouchPhase.Began });
                Frames(1);
                Input.currentTouches.Clear();
                return "";
            case "key":
                // Key names are case-sensitive; an unknown name throws, and Main reports it.
                Input.heldKeys.Add((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                Frames(1);
                Input.heldKeys.Clear();
                return "";
            case "wait":
                // Seconds become frames at 60 a second, with a dot as the decimal sign in any
                // locale: wait 1.5 steps 90 frames.
                Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60));
                return "";
            case "coin":
                // Takes the leftmost coin whose collider is still enabled; it scans Engine.objects
                // itself because Active gives no ordering.
                GameObject coin = Engine.objects.Where(go => go.name == "coin" && go.activeInHierarchy && go.GetComponent<Collider2D>().enabled)
                    .OrderBy(go => go.transform.position.x).FirstOrDefault();
                if (coin == null || pig == null) return "no coin to take\n";
                coin.SendMessage("OnTriggerEnter2D", pig.GetComponent<Collider2D>());
                break;
            case "hit":
                GameObject obstacle = Active(go => go.tag == "Obstacle");
                if (obstacle == null || pig == null) return "no pipe to hit\n";
                pig.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = obstacle });
                break;
            case "bonus":
                // arg is l, m or s, as in the tunnel names Scenes builds; the Bonus test runs
                // first, so only bonus objects have their parent read.
                GameObject bonus = Active(go => go.GetComponent<Bonus>() != null && go.transform.parent.name == "ui_" + arg + "SizeTunnel" && go.GetComponent<Collider2D>().enabled);
                if (bonus == null || pig == null) return "no bonus to enter\n";
                bonus.SendMessage("OnTriggerEnter2D", pig.GetComponent<Collider2D>());
                break;
            case "signin":
                WebViewBehavior view = (WebViewBehavior)UnityEngine.Object.FindObjectOfType(typeof(WebViewBehavior));
                if (view == null || !view.visible) return "no sign-in page shown\n";
                // The person takes a moment on the page, and the game's listener thread its own.
                Thread.Sleep(200);
                view.Load();
                Thread.Sleep(200);
                break;
            case "receipt":
                string[] receipt = arg.Split(new[] { ' ' }, 2);
                // The argument is a number, a space, then the receipt text; if either part is
                // missing or malformed the parse throws, and Main reports it.
                WebViewCheck.ins.SendReceipt(int.Parse(receipt[0]), receipt[1]);
                break;
            case "show":
                return Show();
            default:
                return "unknown command " + words[0] + "\n";
        }
        // Commands that break out of the switch step one frame, so the game reacts before the next
        // command is read.
        Frames(1);
        return "";
    }

    static void Frames(int count) {
        for (int i = 0; i < count && !Engine.hasQuit; i++) Engine.Frame();
    }

    static GameObject Active(Func<GameObject, bool> match) {
        return Engine.objects.FirstOrDefault(go => go.activeInHierarchy && match(go));
    }

    /// <summary>Every active Text and Button under the canvas, with its path, and the music playing.</summary>
    static string Show() {
        StringBuilder screen = new StringBuilder();
        GameObject canvas = Active(go => go.name == "Canvas");
        if (canvas != null) {
            foreach (Transform t in canvas.GetComponentsInChildren<Transform>().Skip(1)) {
                string path = t.name;
                // Climbs up to the canvas: tx_Score under Panel_Score under Panel_HUD prints as
                // Panel_HUD/Panel_Score/tx_Score.
                for (Transform p = t.parent; p != canvas.transform; p = p.parent) path = p.name + "/" + path;
                if (t.GetComponent<Text>() != null) screen.AppendLine(path + ": " + t.GetComponent<Text>().text);
                if (t.GetComponent<Button>() != null) screen.AppendLine(path + " [button]");
            }
        }
        if (SoundManager.ins != null && SoundManager.ins.musicSource.clip != null) screen.AppendLine("music: " + SoundManager.ins.musicSource.clip.name);
        return screen.ToString();
    }
}

static class Program {
    static void Main() {
        Player.Start();
        string line;
        // hasQuit is checked before each read, so a command that quits the game ends the loop at
        // once.
        while (!Engine.hasQuit && (line = Console.ReadLine()) != null) {
            // A failing command prints a one-line error among the output and its full trace on
            // standard error, and reading goes on.
            try {
                Console.Write(Player.Do(line));
            } catch (Exception e) {
                Console.WriteLine("error: " + e.Message);
                Console.Error.WriteLine(e);
            }
        }
        // Quits only if the game has not already done so.
        if (!Engine.hasQuit) Engine.Quit();
    }
}
