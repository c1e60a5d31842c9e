// The game's two scenes (the Unity scene files are not here), laid out as the scripts look them up:
// every transform.Find path, every inspector reference and setting, blank placeholder sprites.
using System.Reflection;
using Kogarasi.WebView;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two levels in code. Register gives them their indexes, 0 for Splash and 1 for
/// Game, and each builder makes objects at the paths the game's scripts look up, using Node to
/// create any missing parents.
/// </summary>
public static class Scenes {
    /// <summary>WebViewCheck's server address: the account server stand-in on this machine.</summary>
    public static string serverUrl = "http://127.0.0.1:8090/api/";

    public static void Register() {
        // Clearing first means a second Register call still leaves Splash at 0 and Game at 1.
        Engine.levels.Clear();
        Engine.levels.Add(Splash);
        Engine.levels.Add(Game);
    }

    static void Splash() {
        GameObject splash = new GameObject("SplashScreen");
        splash.AddComponent<SplashScreen>();
        Add<Image>(splash.transform, "Img_FlappyPig").color = new Color(1, 1, 1, 0);
    }

    static void Game() {
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraEffect>();
        FollowTarget follow = cam.AddComponent<FollowTarget>();

        // Created before GameManager, whose Start reaches the pig's state.
        GameObject pig = new GameObject("Piggy") { tag = "Player" };
        pig.transform.position = new Vector3(-0.6f, 0, 0);
        pig.AddComponent<Rigidbody2D>();
        pig.AddComponent<CircleCollider2D>();
        pig.AddComponent<Animator>();
        pig.AddComponent<PiggyWave>();
        Piggy piggy = pig.AddComponent<Piggy>();
        piggy.liftForce = 4;
        piggy.gravity = 1.2f;
        // Node makes a CoinParticle child of the pig, which Piggy gets as its particle object and
        // which starts hidden.
        piggy.coinParticle = Node(pig.transform, "CoinParticle").gameObject;
        piggy.coinParticle.SetActive(false);
        follow.target = pig.transform;

        GameObject background = new GameObject("RollBackground");
        GameObject ground = new GameObject("Ground");
        ground.AddComponent<SpriteRenderer>();
        // The ground object starts inactive and is handed to the RepeatGround on CloseShot.
        ground.SetActive(false);
        Add<RepeatGround>(background.transform, "CloseShot").ground = ground;
        foreach (string layer in new[] { "Foreground", "Middleground", "Background" }) {
            // Node builds each layer object once and then reuses it, so each of the three layers
            // gets Image1 and Image2 children, such as Foreground/Image2.
            Add<SpriteRenderer>(background.transform, layer + "/Image1");
            Add<SpriteRenderer>(background.transform, layer + "/Image2");
        }
        Transform ending = Node(background.transform, "EndingBonus");
        ending.localPosition = new Vector3(20, 0, 0);
        string[] sizes = { "l", "m", "s" };
        for (int i = 0; i < sizes.Length; i++) {
            // There is one Bonus per size, under ui_lSizeTunnel, ui_mSizeTunnel and
            // ui_sSizeTunnel, the names the bonus command matches; BonusAnimColorSet is i times
            // 0.5, giving 0 for l, 0.5 for m and 1 for s.
            GameObject bonus = Node(ending, "ui_" + sizes[i] + "SizeTunnel/Bonus").gameObject;
            bonus.AddComponent<SpriteRenderer>();
            bonus.AddComponent<Collider2D>();
            bonus.AddComponent<Animator>();
            bonus.AddComponent<Bonus>().BonusAnimColorSet = i * 0.5f;
        }
        // Hiding EndingBonus leaves every bonus inactive in the hierarchy, so the bonus command
        // finds none until the game shows it.
        ending.gameObject.SetActive(false);

        GameObject pipe = new GameObject("Pipe");
        Pipe pipeScript = pipe.AddComponent<Pipe>();
        pipeScript.pipeImgs = Sprites();
        foreach (string half in new[] { "pipe_up", "pipe_down" }) {
            // Each half gets its renderer, its Obstacle tag and its collider on one object,
            // because Node finds the child the first Add made; the tag is what the hit command
            // looks for.
            Add<SpriteRenderer>(pipe.transform, half).tag = "Obstacle";
            Add<Collider2D>(pipe.transform, half);
        }
        Add<SpriteRenderer>(pipe.transform, "coin");
        Add<CircleCollider2D>(pipe.transform, "coin");
        Add<Coin>(pipe.transform, "coin");
        // The pipe stays an inactive template, handed to SpawnPipe as pipePrefab; Player's lookups
        // skip inactive objects, so hit and coin never act on this template itself.
        pipe.SetActive(false);

        RollBackground roll = background.AddComponent<RollBackground>();
        roll.tileSizeZ = 20.4f;
        roll.closeShotImgs = Sprites();
        roll.foregroundImgs = Sprites();
        roll.middlegroundImgs = Sprites();
        roll.backgroundImgs = Sprites();
        SpawnPipe spawn = background.AddComponent<SpawnPipe>();
        spawn.spawnPos = new Vector2(8, 0);
        spawn.pipePrefab = pipeScript;
        RandomTunnel tunnels = background.AddComponent<RandomTunnel>();
        tunnels.startPos = new Vector3(0, -4.5f, 0);
        tunnels.lSizeTunnel = ending.Find("ui_lSizeTunnel");
        tunnels.mSizeTunnel = ending.Find("ui_mSizeTunnel");
        tunnels.sSizeTunnel = ending.Find("ui_sSizeTunnel");

        GameObject manager = new GameObject("GameManager");
        GameManager gm = manager.AddComponent<GameManager>();
        gm.BonusMultiplyValues = new[] { 1, 2, 3 };
        gm.retryLevelCost = 2;
        gm.pipeMoveSpeed = 2;
        gm.rollBackground = background;
        gm.piggy = pig;
        manager.AddComponent<AdsManager>();

        GameObject sound = new GameObject("SoundManager");
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        // Each public field of SoundManager typed AudioSource gets its own new AudioSource on this
        // object, so musicSource, which the show command reads, and any other source are filled
        // without naming each one.
        foreach (FieldInfo source in typeof(SoundManager).GetFields()) {
            if (source.FieldType == typeof(AudioSource)) source.SetValue(soundManager, sound.AddComponent<AudioSource>());
        }

        GameObject scripts = new GameObject("Scripts");
        scripts.AddComponent<Timer>();
        scripts.AddComponent<CheckC>();
        scripts.AddComponent<Decode>();

        // The canvas is built first because WebViewCheck needs the ResultUI that Canvas returns.
        ResultUI result = Canvas();
        GameObject web = new GameObject("WebView");
        web.AddComponent<WebViewBehavior>();
        WebViewCheck check = web.AddComponent<WebViewCheck>();
        check.tornefenUrl = serverUrl;
        check.gameManagerScript = gm;
        check.resultUI = result;
    }

    /// <summary>
    /// Builds the UI tree under the canvas: texts, buttons, images and animators at fixed paths and
    /// one shop row per currency pack, then hides the panels that start closed.
    /// </summary>
    static ResultUI Canvas() {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(720, 1280);
        canvas.AddComponent<CanvasAutoScaler>();
        Transform ui = canvas.transform;
        string start = "Panel_Popup/Panel_GameStart/", over = "Panel_Popup/Panel_GameOver/";
        string settle = "Panel_Popup/ResultWindow/Panel_MoneySattled/";
        foreach (string path in new[] { "Panel_HUD/Panel_Level/tx_Level", "Panel_HUD/tx_Coin", "Panel_HUD/Panel_Score/tx_Score",
                start + "Panel_Gem/tx_Gem", start + "btn_BitCoin/tx_BitCoin", start + "tx_Connected",
                over + "img_Level/Text", over + "img_Score/Text", over + "btn_RetryLevel/tx_RetryLevelCost", over + "Panel_Gem/tx_Gem",
                settle + "img_Coin/Text", settle + "img_Level/Text", settle + "img_Bonus/Text", settle + "img_Score/Text",
                settle + "img_EarnMoney/Text", "Panel_Popup/WarnWindow/Text", "Panel_Shop/Panel_Gem/tx_Gem" }) {
            // Node reuses existing objects, so paths that share a prefix share objects: tx_BitCoin
            // is created under btn_BitCoin, which later gets its Button.
            Add<Text>(ui, path);
        }
        foreach (string path in new[] { start + "Panel_Gem/btn_MenuShop", start + "btn_tornefen", start + "btn_Start", start + "btn_BitCoin",
                "Panel_Popup/btn_TapToStart", over + "btn_RetryLevel", over + "btn_Restart", over + "Panel_Gem/btn_MenuShop",
                settle + "btn_SkipAnim", settle + "btn_NextLevel", "Panel_Popup/ExitWindow/btn_ExitConfirm",
                "Panel_Popup/ExitWindow/btn_ExitCancel", "Panel_Popup/WarnWindow/btn_Back", "Panel_Web/btn_CloseWeb", "Panel_Shop/btn_Back" }) {
            Add<Button>(ui, path);
        }
        foreach (string path in new[] { "Panel_Popup/SplashScreen/Img_FlappyPig", "Panel_Popup/SplashScreen/FadeImage", over + "FadeImage" }) {
            Add<Image>(ui, path);
        }
        // TrimEnd drops the trailing slash so the animator sits on Panel_MoneySattled itself; with
        // the slash, Node would make a child with an empty name.
        foreach (string path in new[] { "Panel_HUD/Panel_Level", settle.TrimEnd('/'), settle + "img_EarnMoney", settle + "Poke" }) {
            Add<Animator>(ui, path);
        }
        Add<ShopUI>(ui, "Panel_Shop");
        foreach (VirtualCurrencyPack pack in new ItemAssets().GetCurrencyPacks()) {
            // ItemAssets gives three packs, so the rows are ItemContent/gems_10, gems_50 and
            // gems_100, each with its amount as text, such as 10, and its own btn_Buy.
            ItemUI item = Add<ItemUI>(ui, "Panel_Shop/ItemContent/" + pack.ItemId);
            item.itemId = pack.ItemId;
            item.itemAmount = pack.CurrencyAmount.ToString();
            item.itemName = pack.Name;
            Add<Button>(item.transform, "btn_Buy");
        }
        // The curtain's clip sends FinishCurtainAnim when it has played forward to its end.
        Add<Animator>(ui, "Panel_Popup/ResultWindow").AddClip("ShowCurtain", 1, "CurtainDirection", "FinishCurtainAnim");
        // Lands on the same ResultWindow object as the curtain Animator, since Node finds it.
        ResultUI result = Add<ResultUI>(ui, "Panel_Popup/ResultWindow");
        canvas.AddComponent<GameUI>();
        // A hidden panel also hides everything under it, so click btn_Restart answers no active
        // button until Panel_GameOver is shown.
        foreach (string path in new[] { "Panel_Shop", "Panel_Web", "Panel_Popup/btn_TapToStart", start + "tx_Connected", "Panel_Popup/Panel_GameOver",
                "Panel_Popup/ExitWindow", "Panel_Popup/WarnWindow", settle.TrimEnd('/'), settle + "img_EarnMoney", settle + "Poke" }) {
            Node(ui, path).gameObject.SetActive(false);
        }
        return result;
    }

    static Sprite[] Sprites() {
        Sprite[] sprites = new Sprite[5];
        for (int i = 0; i < sprites.Length; i++) sprites[i] = new Sprite { name = "blank" + (i + 1) };
        return sprites;
    }

    /// <summary>
    /// Calling this again for the same path adds another component to the same object.
    /// </summary>
    static T Add<T>(Transform root, string path) where T : Component {
        return Node(root, path).gameObject.AddComponent<T>();
    }

    /// <summary>The object at that path under root, made (with the objects on its way) if missing.</summary>
    static Transform Node(Transform root, string path) {
        Transform t = root;
        // Walks one name at a time, creating whatever is missing: Panel_HUD/tx_Coin first finds or
        // makes Panel_HUD under root, then tx_Coin under that.
        foreach (string part in path.Split('/')) {
            Transform child = t.Find(part);
            if (child == null) {
                child = new GameObject(part).transform;
                child.SetParent(t, false);
            }
            t = child;
        }
        return t;
    }
}
