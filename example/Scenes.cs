// The host's scene builders: each scene holds only the objects the scripts look up (by name or tag)
// or that a job needs, as blank placeholders with their inspector fields set. Prefabs: CAR1..CAR6,
// the coin, and the Bt_<key> labels of the key-hinted buttons.
using System;
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// The same nine names Register gives Host.RegisterScene, spelled as there; selectCar is the
    /// only one that starts lower-case.
    /// </summary>
    public static readonly string[] Names = { "Logo", "Home", "Loading", "selectCar", "SelectScene", "SelectPowerUp", "Race1", "Race2", "Race3" };

    // The screen UI sits far from the world so that UI rays hit only buttons.
    public const float UiY = 10000f;
    /// <summary>
    /// Register turns each character into its own prefab, so this string sets how many Bt_ labels
    /// exist (sixteen).
    /// </summary>
    const string Keys = "PLRADBMCH123FGTN"; // the Bt_<key> labels the buttons below use

    /// <summary>
    /// The objects the current scene builder made, newest last. Begin clears it, Make adds to it
    /// except while a prefab is built, and Find searches it so that objects which are inactive can
    /// still be found by name.
    /// </summary>
    static readonly List<GameObject> made = new List<GameObject>();
    /// <summary>
    /// True only while a Prefab builder runs, so Make keeps prefab template objects out of made.
    /// </summary>
    static bool inPrefab;

    /// <summary>
    /// Only hands delegates to Host; no object is built here. Each scene or prefab is built when
    /// its lambda is called.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("Logo", Logo);
        Host.RegisterScene("Home", Home);
        Host.RegisterScene("Loading", Loading);
        Host.RegisterScene("selectCar", () => Store(true));
        Host.RegisterScene("SelectScene", () => Store(false));
        Host.RegisterScene("SelectPowerUp", PowerUp);
        // k copies the loop variable so each lambda keeps its own number; capturing n itself would
        // leave every lambda seeing 4, the value n has after the loop ends.
        for (int n = 1; n <= 3; n++) { int k = n; Host.RegisterScene("Race" + k, () => Race(k)); }
        // The same capture pattern gives CAR1..CAR6, each built by Car with its own index 1..6.
        for (int i = 1; i <= 6; i++) { int k = i; Prefab("CAR" + k, () => Car(k)); }
        Prefab("Coin", Coin);
        foreach (char c in Keys)
        {
            string key = c.ToString();
            // Each prefab is labelled with its own character: Bt_P gets a TextMesh reading P. Its
            // Make runs inside the Prefab wrapper, so it is never added to made.
            Prefab("Bt_" + key, () => { GameObject go = Make("Bt_" + key); Add<TextMesh>(go).text = key; return go; });
        }
    }

    // An object of the loaded scene by name: an active one, else one the builder made (inactive ones too).
    public static GameObject Find(string name)
    {
        // GameObject.Find comes first and only returns objects active in the hierarchy; the list
        // below covers the rest.
        GameObject go = GameObject.Find(name);
        if (go != null) return go;
        // Scans newest first, so among duplicate names such as CoinSpawn the last one made wins.
        // The made[i] test uses the engine's object truth test, which skips entries that have been
        // destroyed.
        for (int i = made.Count - 1; i >= 0; i--)
            if (made[i] && made[i].name == name) return made[i];
        return null;
    }

    // ---- helpers ----

    static void Prefab(string path, Func<GameObject> build) => Host.RegisterPrefab(path, () =>
    {
        // The flag covers every Make the template's builder calls. finally clears it even if build
        // throws, so objects in later scenes are still recorded.
        inPrefab = true;
        try { return build(); }
        finally { inPrefab = false; }
    });

    static Vector3 V(float x, float y, float z = 0f) => new Vector3(x, y, z);

    static T Add<T>(GameObject go) where T : Component => (T)go.AddComponent(typeof(T));

    /// <summary>
    /// Parents the object before setting localPosition, so pos is relative to the parent, or world
    /// space when parent is null. It then adds the components in the order given and records the
    /// object in made unless a prefab is being built.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, Vector3 pos = default, params Type[] types)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = pos;
        foreach (Type t in types) go.AddComponent(t);
        if (!inPrefab) made.Add(go);
        return go;
    }

    // A box collider (the engine stand-in's colliders are boxes of the object's scale).
    static GameObject Box(string name, Transform parent, Vector3 pos, Vector3 size, bool trigger = false)
    {
        GameObject go = Make(name, parent, pos);
        // The size becomes localScale, so any children placed under a Box are scaled along with
        // it.
        go.transform.localScale = size;
        Add<Collider>(go).isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Returns the TextMesh rather than its object, so callers can keep it (Race keeps the timer)
    /// or reach the object through it.
    /// </summary>
    static TextMesh Text(string name, Transform parent, Vector3 pos, string text)
    {
        TextMesh t = Add<TextMesh>(Make(name, parent, pos));
        t.text = text;
        return t;
    }

    // A screen button: square box, BtUi sending action to the object named manager, optional key hint.
    static BtUi Button(string name, Transform parent, Vector3 pos, string manager, string action,
                       KeyCode key = KeyCode.None, bool setTime = false)
    {
        GameObject go = Box(name, parent, pos, V(1.5f, 1.5f, 0.5f));
        BtUi b = Add<BtUi>(go);
        b.ManagerName = manager;
        b.action = action;
        // setTime is passed true only for BtShop and the pause-screen buttons.
        b.shouldSetTime = setTime;
        // Only buttons given a key get boutonenabled, the key and a TPSpriteTexture whose height
        // 1.5 matches the 1.5 box. BtSponsor and BtVideo are made without a key, so they get none
        // of these.
        if (key != KeyCode.None)
        {
            b.boutonenabled = true;
            b.buttonname = key;
            Add<TPSpriteTexture>(go).height = 1.5f;
        }
        return b;
    }

    /// <summary>
    /// A touch pad: a GUITexture, the given control script and ResizeGUI, placed at x, y in screen
    /// fractions (AccelBt at 0.9, 0.15 is near the bottom right). The GUITexture is added before
    /// the script, so it already exists when the script is attached.
    /// </summary>
    static GUITexture Pad(string name, Transform parent, float x, float y, Type script)
    {
        GameObject go = Make(name, parent, V(x, y), typeof(GUITexture), script, typeof(ResizeGUI));
        // With zero scale, only pixelInset sets the size: (-40, -40, 80, 80) is an 80-pixel square
        // centred on the pad's point.
        go.transform.localScale = Vector3.zero;
        GUITexture g = go.GetComponent<GUITexture>();
        g.pixelInset = new Rect(-40f, -40f, 80f, 80f);
        return g;
    }

    static AudioSource Sound(string name, Transform parent = null) => Add<AudioSource>(Make(name, parent));

    // Every scene: the GameManager first; scenes with buttons also get SonClick, UiCamera, the
    // services object and the UI root (returned).
    static Transform Begin(bool ui = true)
    {
        // Cleared first so that Find never returns an object from the previous scene's build.
        made.Clear();
        // GameManager is built in every scene, including Logo and Loading, which pass ui false and
        // stop at the next line.
        Make("GameManager", null, default, typeof(GameManager), typeof(AudioSource));
        if (!ui) return null;
        Sound("SonClick");
        // Placed at the UI height and looking along +z, so the UI root built below at (0, UiY, 10)
        // sits 10 units in front of this camera.
        Make("UiCamera", null, V(0f, UiY), typeof(Camera), typeof(FogLayer));
        // Every service on; personal ads and analytics are real fetches (through http_proxy). The first
        // scene's services object is the one kept (MonoSingleton); its sound is its child.
        GameServicesLib gs = Add<GameServicesLib>(Make("GameServicesLib"));
        gs.enableGameServices = gs.enableInApp = gs.enableAdMob = gs.enableFacebook = gs.enableSupersonicads = true;
        gs.enablePersonalAds = gs.enableGoogleAnalytics = true;
        gs.RateGameUrl = "market://details?id=com.example.driftracing";
        gs.pictureSound = Sound("PictureSound", gs.transform);
        Make("ScreenshotCam", null, V(0f, UiY), typeof(Camera));
        Make("planeImage", null, default, typeof(MeshRenderer));
        Text("NoMoreOffersText", null, default, "No more offers").gameObject.AddComponent(typeof(MeshRenderer));
        // Every scene's buttons hang under this root at local positions: V(7, 3.5) under it lies
        // at (7, 10003.5, 10) in world space.
        return Make("UI", null, V(0f, UiY, 10f)).transform;
    }

    // The buy-more panel: opener, and the panel (below the screen, slides up 7) with its buttons.
    static void MoreDolls(Transform ui, string manager)
    {
        Button("btmoredolls", ui, V(7f, 3.5f), manager, "BuyMore", KeyCode.M);
        // Its buttons are children of the panel, so they move with it: BtCancelBuy at panel (6,
        // -1) starts at (6, -11) under the UI root. At z -2 the panel sits nearer the UI camera
        // than the root.
        Transform panel = Make("MoreDolls", ui, V(0f, -10f, -2f)).transform;
        Button("BtCancelBuy", panel, V(6f, -1f), manager, "CancelBuy", KeyCode.C);
        // Sends its action to the services object rather than to the scene's manager, and has no
        // key.
        Button("BtVideo", panel, V(-6f, -1f), "GameServicesLib", "PlaySupersonicVideo");
        string[] packs = { "packa", "packb", "packc" };
        for (int i = 0; i < 3; i++)
        {
            // BtPackA..C sit at x -4, 0 and 4. They use BtGUi with a Param, so the same
            // PurchaseProcess action receives packa, packb or packc.
            GameObject go = Box("BtPack" + (char)('A' + i), panel, V(-4f + 4f * i, 1.5f), V(1.5f, 1.5f, 0.5f));
            BtGUi b = Add<BtGUi>(go);
            b.ManagerName = "GameServicesLib";
            b.action = "PurchaseProcess";
            b.Param = packs[i];
        }
    }

    // ---- scenes ----

    static void Logo()
    {
        // Begin(false): the logo scene has no UI, only GameManager, the logo and Fade.
        Begin(false);
        GameObject logo = Make("Logo", null, default, typeof(MeshRenderer), typeof(FadeToLogo));
        // djingle is given a new, empty AudioClip rather than left null.
        logo.GetComponent<FadeToLogo>().djingle = new AudioClip();
        Make("Fade", null, default, typeof(FadeDjingle));
    }

    static void Home()
    {
        Transform ui = Begin();
        Make("HomeMenu", null, default, typeof(HomeMenu));
        Make("Black", ui, V(0f, 0f, 3f));
        Make("meuf", ui, V(-4f, 0f, 2f));
        Make("Steack", ui, V(4f, 0f, 2f));
        Make("Logo", ui, V(0f, 2.5f, 1f));
        Text("StartTXT", ui, V(0f, -4.2f), "Tap to start");
        // This button has the same name as the right arrow in the store scenes; each scene is
        // built after made is cleared, so the two never meet in one lookup.
        Button("T_0016_BT_Play", ui, V(0f, -2f), "HomeMenu", "goToGarage", KeyCode.P);
        BtUi rank = Button("BtRank", ui, V(-5f, -3.5f), "GameServicesLib", "showLeaderBoard", KeyCode.L);
        BtUi rate = Button("BtRate", ui, V(5f, -3.5f), "GameServicesLib", "RateGame", KeyCode.R);
        Button("BtSponsor", ui, V(7f, 3.5f), "HomeMenu", "goToUrl");
        // HomeScript gets the rank and rate button objects directly through its fields, with no
        // lookup by name.
        HomeScript hs = Add<HomeScript>(Make("HomeScript"));
        hs.BtRank = rank.gameObject;
        hs.BtRate = rate.gameObject;
    }

    static void Loading()
    {
        Begin(false);
        // No UI here: only GameManager and the Loader with its DelayedLoadCX.
        Make("Loader", null, default, typeof(DelayedLoadCX));
    }

    // selectCar (with the turntable named "car") and SelectScene (without) share StoreManager.
    static void Store(bool cars)
    {
        Transform ui = Begin();
        const string sm = "StoreManager";
        if (cars)
        {
            // Only selectCar gets the turntable car and the CarCam aimed at it from 5 units behind
            // and 1.25 up.
            GameObject car = Make("car", null, default, typeof(AutoRotate));
            Add<CarCamAround>(Make("CarCam", null, V(0f, 1.25f, -5f))).target = car.transform;
        }
        // The MainCamera tag is what Camera.main looks for.
        Make("Main Camera", null, V(0f, 9f, -12f), typeof(Camera)).tag = "MainCamera";
        Make(sm, null, default, typeof(StoreManager));
        Text("tName", ui, V(0f, 3.5f), "");
        Text("tPrice", ui, V(0f, 2.5f), "");
        Text("PlayerCash", ui, V(4f, 4.2f), "");
        Text("PlayTXT", ui, V(0f, -4.3f), "Play");
        Make("Lock", ui, V(0f, 0f, 1f));
        Make("BtCont", ui, V(0f, -3f, 1f));
        BtUi left = Button("T_0016_BT_back", ui, V(-7f, 0f), sm, "GoLeft", KeyCode.A);
        BtUi right = Button("T_0016_BT_Play", ui, V(7f, 0f), sm, "GoRight", KeyCode.D);
        // Both arrows can also be driven by an axis; AxisVal -0.5 and 0.5 give each its direction.
        left.ControlByAxis = right.ControlByAxis = true;
        left.AxisVal = -0.5f;
        right.AxisVal = 0.5f;
        // BtShop and BtBuy are both built active at (0, -3), with BtCont behind them at z 1. Which
        // of them the player sees is decided at run time, not here.
        Button("BtShop", ui, V(0f, -3f), sm, "Buy", KeyCode.B, true);
        Button("BtBuy", ui, V(0f, -3f), sm, "PlayGame", KeyCode.P);
        Button("BtHome", ui, V(-7f, 3.5f), sm, "GoHome", KeyCode.H);
        MoreDolls(ui, sm);
    }

    static void PowerUp()
    {
        Transform ui = Begin();
        const string pm = "PowerUpManager";
        Make("Main Camera", null, V(0f, 9f, -12f), typeof(Camera)).tag = "MainCamera";
        PowerUpManager p = Add<PowerUpManager>(Make(pm));
        Text("PlayerCash", ui, V(4f, 4.2f), "");
        KeyCode[] keys = { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3 };
        var ok = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // 'A' + i gives A, B, C, so the items are ItemA..ItemC sending buyItemA..buyItemC on
            // keys 1..3.
            string c = ((char)('A' + i)).ToString();
            Button("Item" + c, ui, V(-4f + 4f * i, 0f), pm, "buyItem" + c, keys[i]);
            // Each OK label sits 1.3 below its item and 1 nearer the camera. They are gathered in
            // ok so the manager's three fields can be filled below.
            ok[i] = Text("item" + c + "Ok", ui, V(-4f + 4f * i, -1.3f, -1f), "OK").transform;
        }
        p.itemAOk = ok[0];
        p.itemBOk = ok[1];
        p.itemCOk = ok[2];
        Button("BtPlay", ui, V(6f, -3.5f), pm, "PlayGame", KeyCode.P);
        Button("BtHome", ui, V(-7f, 3.5f), pm, "GoHome", KeyCode.H);
        MoreDolls(ui, pm);
    }

    // Race1..3 differ in the number of coins and where the air zone sits.
    static void Race(int n)
    {
        Transform ui = Begin();
        const string lm = "LevelManager";

        // The track: ground, map bounds, start, replace points, air zone, coin points.
        Box("Sol", null, V(0f, -0.5f, 60f), V(60f, 1f, 160f));
        // A trigger spanning x -40..40, y -10..30 and z -30..150, so it encloses the whole ground.
        Add<ExitMap>(Box("ExitMap", null, V(0f, 10f, 60f), V(80f, 40f, 180f), true));
        GameObject spawn = Make("PlayerSpawn", null, V(0f, 0.5f, 0f));
        spawn.tag = "PlayerSpawn";
        // Three ReplaceCar points along the track, at z 0, 60 and 120, each 0.5 above the ground
        // like the spawn.
        foreach (float z in new[] { 0f, 60f, 120f })
            Make("ReplaceCar", null, V(0f, 0.5f, z), typeof(MeshRenderer)).tag = "ReplaceCar";
        // GUIText is placed in screen fractions: (0.5, 0.7) is centred horizontally and 70% of the
        // way up.
        GUIText airText = Add<GUIText>(Make("AirTimeText", null, V(0.5f, 0.7f)));
        airText.text = "AIR TIME!";
        FontSize fs = Add<FontSize>(airText.gameObject);
        fs.theText = new[] { airText };
        fs._oldWidth = 480f;
        // The air zone moves further along with the race number: z = 16 + 12n gives 28, 40 and 52
        // for Race1..3.
        GameObject air = Box("AirZone", null, V(0f, 3f, 16f + 12f * n), V(10f, 4f, 6f), true);
        air.tag = "AirZone";
        Add<MeshRenderer>(air);
        Add<AirZone>(air).AirTimeText = airText;
        GameObject coins = Make("CoinSpawns");
        // 2 + 2n coins, so 4, 6 or 8. They alternate x -4 and 4 at z = 10 + 12i; for Race3, i runs
        // 0..7, so z runs from 10 to 94.
        for (int i = 0; i < 2 + 2 * n; i++)
            Make("CoinSpawn", coins.transform, V(i % 2 == 0 ? -4f : 4f, 0.5f, 10f + 12f * i)).tag = "CoinSpawn";
        Make("Skidmarks", null, default, typeof(Skidmarks));
        Npc();

        // Effects and sounds.
        Transform feux = Make("FeuxArtifice").transform;
        foreach (string f in new[] { "FeuxGauche", "FeuxDroit", "FeuxAvant", "FeuxAR" })
            Make(f, feux, default, typeof(ParticleSystem));
        // The light follows the FeuxArtifice root that holds the four particle systems.
        Add<FollowTransform>(Make("FeuxLight")).targetTransform = feux;
        Sound("ExplosionSound");
        Sound("Music");
        Sound("EndMusic");
        Make("AdManager", null, default, typeof(AdManager));

        // Cameras.
        GameObject main = Make("Main Camera", null, V(0f, 5f, -10f), typeof(Camera), typeof(AudioListener), typeof(cameraController));
        main.tag = "MainCamera";
        Add<FogLayer>(main).fogOrNot = true;
        // A second camera with its own controller, flagged as the stunt view.
        Make("StunCam", null, V(6f, 4f, -6f), typeof(Camera), typeof(AudioListener), typeof(cameraController))
            .GetComponent<cameraController>().StuntCam = true;
        // OrbitCam is aimed at the spawn point, since no car exists yet when it is made.
        Add<cam>(Make("OrbitCam", null, V(0f, 20f, -20f), typeof(Camera))).target = spawn.transform;
        Make("CarShadow", null, default, typeof(CarFollower));

        // Touch pads (controleGUI) and the HUD.
        Transform controls = Make("Controls").transform;
        // Accelerate and brake sit on the right (x 0.9 and 0.75), left and right steering on the
        // left (0.1 and 0.25), all at y 0.15.
        Pad("AccelBt", controls, 0.9f, 0.15f, typeof(AccelBt));
        Pad("BrakeBt", controls, 0.75f, 0.15f, typeof(BrakeBt));
        Pad("LeftBT", controls, 0.1f, 0.15f, typeof(LeftBT));
        Pad("RightBt", controls, 0.25f, 0.15f, typeof(RightBT));
        // The HUD hangs under the UI root, so its buttons are hit by UI rays like every other
        // button.
        Transform hud = Make("InGameGUI", ui).transform;
        Text("MoneyTXT", hud, V(-6f, 4.2f), "0");
        TextMesh timer = Text("Timer", hud, V(0f, 4.2f), "30");
        Button("BtPause", hud, V(7.5f, 4f), lm, "Pause", KeyCode.P);
        Text("CompteARebour", ui, V(0f, 0f, -1f), "3 2 1 GO");
        // Stunt1..3 share one spot, each with its own text.
        for (int i = 1; i <= 3; i++) Text("Stunt" + i, ui, V(0f, 2.5f, -1f), "STUNT " + i);
        Text("wellDone", ui, V(0f, 0f, -1f), "Well done!");

        // Pause screen (buttons work at timeScale 0) and results panel.
        Transform pause = Make("PauseScr", ui, V(0f, 0f, -3f)).transform;
        // BtResume sends the same Pause action as BtPause on the HUD.
        Button("BtResume", pause, V(0f, 1.5f), lm, "Pause", KeyCode.R, true);
        Button("BtFlip", pause, V(0f, -0.5f), lm, "flipcar", KeyCode.F, true);
        Button("BtRestart", pause, V(-3f, -2.5f), lm, "RestartLevel", KeyCode.T, true);
        Button("BtGarage", pause, V(0f, -2.5f), lm, "GoGarage", KeyCode.G, true);
        Button("BtHome", pause, V(3f, -2.5f), lm, "GoHome", KeyCode.H, true);
        Transform res = Make("RaceResults", ui, V(0f, 0f, -2f)).transform;
        string[] rows = { "DriftTXT", "StuntTXT", "BonusTXT", "ScoreTXT", "PlayerCash" };
        // Result rows step down by 1.2 from y 3: 3, 1.8, 0.6, -0.6 and -1.8.
        for (int i = 0; i < rows.Length; i++) Text(rows[i], res, V(-2f, 3f - 1.2f * i), "");
        // BtNext and BtGarageEnd both send GoGarage.
        Button("BtNext", res, V(6f, -3.5f), lm, "GoGarage", KeyCode.N);
        Button("BtRestartEnd", res, V(-6f, -3.5f), lm, "RestartLevel", KeyCode.T);
        Button("BtGarageEnd", res, V(-3f, -3.5f), lm, "GoGarage", KeyCode.G);
        Button("BtHomeEnd", res, V(0f, -3.5f), lm, "GoHome", KeyCode.H);

        // Last, as its Awake finds all of the above and spawns the car; IsoCam then finds the car.
        LevelManager l = Add<LevelManager>(Make(lm));
        l.TimerLabel = timer;
        l.controleGUI = controls.gameObject;
        // Loads the Coin prefab that Register made with Prefab, so this works only after Register
        // has run.
        l.CoinPrefab = (GameObject)Resources.Load("Coin");
        l.CoinSpawnGObj = coins;
        // Placed high and behind at (45, 45, -45).
        Make("IsoCam", null, V(45f, 45f, -45f), typeof(Camera), typeof(IsoCam));
    }

    // An NPC car whose wheel models follow its colliders and lay skid marks.
    static void Npc()
    {
        GameObject npc = Make("NPC1", null, V(8f, 0.5f, 10f), typeof(Rigidbody));
        NPCcar c = Add<NPCcar>(npc);
        c.gears = new[] { 2.5f, 1.8f, 1.3f, 1f };
        c.wheels = new WheelsNPC[4];
        for (int w = 0; w < 4; w++)
        {
            // Even w is left (x -0.8), w < 2 is front (z 1.3): w 0 is front-left and w 3 is
            // rear-right. Front wheels steer and rear wheels drive.
            Vector3 p = V(w % 2 == 0 ? -0.8f : 0.8f, 0f, w < 2 ? 1.3f : -1.3f);
            WheelCollider wc = Add<WheelCollider>(Make("NpcWheel" + w, npc.transform, p));
            wc.radius = 0.4f;
            wc.suspensionDistance = 0.2f;
            // The wheel model object is a sibling placed at the same point as its collider.
            c.wheels[w] = new WheelsNPC { collider = wc, wheelPref = Make("NpcModel" + w, npc.transform, p).transform,
                                          driveWheel = w >= 2, steerWheel = w < 2, rearWheel = w >= 2 };
        }
    }

    // ---- prefabs ----

    static Mesh Cube()
    {
        var v = new Vector3[8];
        // Bits 0, 1 and 2 of i pick -0.5 or 0.5 for x, y and z: i = 5 (binary 101) gives (0.5,
        // -0.5, 0.5).
        for (int i = 0; i < 8; i++) v[i] = V((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f);
        var n = new Vector3[8];
        // Each normal points from the centre out through its corner.
        for (int i = 0; i < 8; i++) n[i] = v[i].normalized;
        return new Mesh { vertices = v, normals = n };
    }

    // Root (tag Player): Rigidbody, carMotor, two anti-roll bars, carDamage, sounds; four wheel
    // colliders and models; CrashDetector, the car's one solid box (tag Player too, so a coin or an
    // air zone is met once); roof trigger above it; StuntCamTarget; the repairable body; plus100.
    static GameObject Car(int i)
    {
        GameObject root = Make("CAR" + i, null, default, typeof(Rigidbody));
        root.tag = "Player";
        Transform t = root.transform;
        // The corner names follow w's order at the next lines: FL and FR at the front, RL and RR
        // at the rear, left at x -0.8.
        string[] corner = { "FL", "FR", "RL", "RR" };
        var wheels = new Wheels[4];
        for (int w = 0; w < 4; w++)
        {
            Vector3 p = V(w % 2 == 0 ? -0.8f : 0.8f, 0f, w < 2 ? 1.3f : -1.3f);
            WheelCollider wc = Add<WheelCollider>(Make("Wheel" + corner[w], t, p));
            wc.radius = 0.4f;
            wc.suspensionDistance = 0.2f;
            wheels[w] = new Wheels { collider = wc, wheelPref = Make("Model" + corner[w], t, p).transform,
                                     driveWheel = w >= 2, steerWheel = w < 2, rearWheel = w >= 2 };
        }
        Box("CrashDetector", t, V(0f, 0.2f, 0f), V(1.2f, 0.8f, 2.6f)).tag = "Player";
        // The roof trigger's centre at 0.75 is just above the crash box, whose top is at 0.2 + 0.8
        // / 2 = 0.6.
        Add<RoofCollide>(Box("Roof", t, V(0f, 0.75f, 0f), V(1f, 0.1f, 1.6f), true));
        Make("StuntCamTarget", t, V(0f, 3f, -6f));
        GameObject body = Make("Body", t, default, typeof(MeshFilter), typeof(MeshRenderer), typeof(carRepair));
        MeshFilter mf = body.GetComponent<MeshFilter>();
        // Cube is called twice, so the MeshFilter and carRepair each get their own Mesh, not one
        // shared instance.
        mf.mesh = Cube();
        body.GetComponent<carRepair>().sourceMesh = Cube();
        ParticleSystem plus = Add<ParticleSystem>(Make("plus100", t, V(0f, 2f, 0f)));

        carMotor m = Add<carMotor>(root);
        m.wheels = wheels;
        m.gears = new[] { 2.5f, 1.8f, 1.3f, 1f };
        // Power rises with the car index: CAR1 gets 600 and CAR6 gets 800.
        m.power = 560f + 40f * i;
        m.EngineSound = Add<AudioSource>(root);
        m.gearAudio = Add<AudioSource>(root);
        m.contactAudio = Add<AudioSource>(root);
        m.audioSkid = new AudioSource[4];
        // Four skid sources, the same count as the wheels.
        for (int w = 0; w < 4; w++) m.audioSkid[w] = Add<AudioSource>(root);
        m.plus100BillBoard = plus;
        // Axle 0 pairs wheels 0 and 1 (front), axle 1 pairs wheels 2 and 3 (rear). The even index,
        // at x -0.8, is the left wheel.
        for (int axle = 0; axle < 2; axle++)
        {
            Antiroll_Bar bar = Add<Antiroll_Bar>(root);
            bar.WheelL = wheels[2 * axle].collider;
            bar.WheelR = wheels[2 * axle + 1].collider;
        }
        // Damage acts on the body's MeshFilter, the one that got the first Cube.
        Add<carDamage>(root).meshes = new[] { mf };
        return root;
    }

    static GameObject Coin()
    {
        // A trigger 2 wide, 1 high and 0.5 deep at the origin. It is made inside the Prefab
        // wrapper, so it is never added to made.
        GameObject go = Box("Coin", null, default, V(2f, 1f, 0.5f), true);
        go.tag = "Arche";
        Add<MeshRenderer>(go);
        // A speed of (0, 90, 0) turns it about y only.
        Add<Rotate>(go).speed = V(0f, 90f, 0f);
        return go;
    }
}
