using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static string Scene => Application.loadedLevelName;
    static string Text(string name) => ((TextMesh)Scenes.Find(name).GetComponent(typeof(TextMesh))).text;
    static bool Active(string name) => Scenes.Find(name).activeInHierarchy;
    static Vector3 Pos(string name) => Scenes.Find(name).transform.position;

    static void Tap(string name, float wait = 0.8f)
    {
        Assert.True(Play.Tap(name), name);
        Play.Wait(wait);
    }

    static void AssertSavedCash(int cash) => Assert.Equal(cash, ES2.Load<int>("CashB"));

    // The logo fades in, then Home loads through AutoFade once its fade has run.
    [Fact]
    public void Logo_FadesInThenLoadsHome()
    {
        Fresh.World("Logo");
        Material logo = ((MeshRenderer)Scenes.Find("Logo").GetComponent(typeof(MeshRenderer))).material;
        Host.Step();
        Assert.Equal(0f, logo.color.a);
        Play.Wait(7.1f);
        Assert.NotNull(GameObject.Find("AutoFade"));
        Play.Wait(1.4f);
        Assert.True(logo.color.a >= 1f);
        Assert.Equal("Logo", Scene);
        Play.Wait(0.2f);
        Assert.Equal("Home", Scene);
    }

    // Home slides its art back into place, shows StartTXT after the last tween (also with no rank or rate
    // button); its buttons reach their actions.
    [Fact]
    public void Home_SlidesInShowsStartTextAndButtonsAct()
    {
        Fresh.World("Home");
        string[] moved = { "Black", "meuf", "Steack", "Logo", "T_0016_BT_Play" };
        Vector3[] start = moved.Select(Pos).ToArray();
        Play.Wait(1.9f);
        Assert.False(Active("StartTXT"));
        Play.Wait(0.2f);
        Assert.True(Active("StartTXT"));
        for (int i = 0; i < 5; i++)
            Assert.Equal(start[i] + (i < 3 ? new Vector3(0f, 15f, 0f) : new Vector3(-10f, 0f, 0f)), Pos(moved[i]));
        Tap("BtSponsor");
        Tap("BtRate");
        Assert.Contains("Ouverture page sponsor", Host.Log);
        Assert.Contains("OpenURL: market://details?id=com.example.driftracing", Host.Log);
        Tap("T_0016_BT_Play", 1f);
        Assert.Equal("selectCar", Scene);
        Host.LoadScene("Home");
        Assets.Scripts.HomeScript home = Scenes.Find("HomeScript").GetComponent<Assets.Scripts.HomeScript>();
        home.BtRank = home.BtRate = null;
        Play.Wait(2.1f);
        Assert.True(Active("StartTXT"));
    }

    // LoadLevel("loading") reaches the "Loading" scene, which opens GameManager.levelToLoad once.
    [Fact]
    public void Loading_OpensLevelToLoad()
    {
        Fresh.World();
        GameManager.levelToLoad = "SelectPowerUp";
        Application.LoadLevel("loading");
        Host.Step();
        Assert.Equal("Loading", Scene);
        Play.Wait(0.1f);
        Assert.Equal("SelectPowerUp", Scene);
        GameObject manager = GameObject.Find("PowerUpManager");
        Play.Wait(3f);
        Assert.True(manager);
    }

    // The garage browses, shows, buys (saved), refuses a car too dear, opens the buy-more panel, picks a car and goes home.
    [Fact]
    public void Garage_BrowsesBuysAndPicksCar()
    {
        Fresh.World("selectCar");
        Host.Step();
        Assert.Equal(("Red Devil", "6000 $", "85000 T$"), (Text("tName"), Text("tPrice"), Text("PlayerCash")));
        Assert.True(Active("Lock"));
        Tap("BtShop");
        Assert.Equal(("79000 T$", false, true), (Text("PlayerCash"), Active("Lock"), Active("BtBuy")));
        AssertSavedCash(79000);
        Assert.Equal("0", ES2.LoadArray<string>("LocksB")[0]);
        Tap("T_0016_BT_Play");
        Assert.Equal(("Blue Horse", "15 000 $"), (Text("tName"), Text("tPrice")));
        GameManager.PlayersCASH = 14999;
        Tap("BtShop");
        Assert.Equal(("14999 T$", true), (Text("PlayerCash"), Active("Lock")));
        float y = Pos("MoreDolls").y;
        Tap("btmoredolls", 1.1f);
        Assert.Equal((y + 7f, false), (Pos("MoreDolls").y, Active("btmoredolls")));
        Tap("BtCancelBuy");
        Assert.Equal((y, true), (Pos("MoreDolls").y, Active("btmoredolls")));
        Tap("BtHome");
        Assert.Equal("Home", Scene);
        Host.LoadScene("selectCar");
        Tap("BtBuy");
        Assert.Equal(("SelectScene", "CAR1"), (Scene, GameManager.SelectedCar));
    }

    // Track select buys a track and picks it, opening power-ups with SelectedRace set.
    [Fact]
    public void TrackSelect_BuysAndPicksTrack()
    {
        Fresh.World("SelectScene");
        Tap("T_0016_BT_Play");
        Assert.Equal("Level 2", Text("tName"));
        Tap("BtShop");
        Assert.Equal(("75000 T$", "0"), (Text("PlayerCash"), GameManager.TrackLock[1]));
        Tap("BtBuy");
        Assert.Equal(("SelectPowerUp", "Race2"), (Scene, GameManager.SelectedRace));
    }

    // Power-ups toggle against cash (saved), are refused while the buy-more panel is open, then play and home.
    [Fact]
    public void PowerUps_ToggleAgainstCashThenPlay()
    {
        Fresh.World("SelectPowerUp");
        Tap("ItemA");
        Tap("ItemB");
        Tap("ItemC");
        Assert.Equal("Your cash:82900 $", Text("PlayerCash"));
        AssertSavedCash(82900);
        Tap("ItemA");
        Assert.Equal((83400, false, true), (GameManager.PlayersCASH, Active("itemAOk"), Active("itemBOk")));
        AssertSavedCash(83400);
        Tap("btmoredolls");
        Tap("ItemB");
        Assert.Equal((83400, true), (GameManager.PlayersCASH, GameManager.BonusB));
        Tap("BtCancelBuy");
        Tap("ItemB");
        AssertSavedCash(84200);
        Tap("BtHome");
        Assert.Equal("Home", Scene);
        Host.LoadScene("SelectPowerUp");
        GameManager.SelectedRace = "Race3";
        Tap("BtPlay");
        Assert.Equal("Race3", Scene);
    }

    // A click, a hinted key and the Horizontal axis fire the button; pads and fonts fit the screen.
    [Fact]
    public void ScreenButtons_ClickKeyAxisAndLayout()
    {
        Fresh.World("selectCar");
        Host.Step();
        Assert.Equal("D", ((TextMesh)Scenes.Find("Bt_D(Clone)").GetComponent(typeof(TextMesh))).text);
        Play.Key("D");
        Play.Wait(0.8f);
        Assert.Equal("Blue Horse", Text("tName"));
        Play.Axis("Horizontal", -1f, 0.1f);
        Play.Wait(0.8f);
        Assert.Equal("Red Devil", Text("tName"));
        Tap("T_0016_BT_Play");
        Assert.Equal("Blue Horse", Text("tName"));
        Host.LoadScene("Race1");
        Host.Step();
        Assert.Equal(new Rect(-106f, -90f, 213f, 213f), ((GUITexture)Scenes.Find("AccelBt").GetComponent(typeof(GUITexture))).pixelInset);
        Assert.Equal(42, ((GUIText)Scenes.Find("AirTimeText").GetComponent(typeof(GUIText))).fontSize);
    }

    // Saved cash and locks come back in a new run through GameManager.Start/LoadData.
    [Fact]
    public void Progress_SavedThenRestoredInNewRun()
    {
        Fresh.World("selectCar");
        GameManager.PlayersCASH = 1234;
        GameManager.CarLock[2] = "0";
        GameManager.TrackLock[1] = "0";
        GameManager.saveProgress();
        string data = Host.DataPath;
        Fresh.World();
        Host.DataPath = data;
        Host.LoadScene("selectCar");
        Host.Step();
        Assert.Equal(("1234 T$", "0", "0"), (Text("PlayerCash"), GameManager.CarLock[2], GameManager.TrackLock[1]));
    }

    // Rule: the store wraps around at both ends.
    [Fact]
    public void Store_WrapsAroundAtBothEnds()
    {
        Fresh.World("selectCar");
        Tap("T_0016_BT_back");
        Assert.Equal("Turbo Police Devil", Text("tName"));
        Tap("T_0016_BT_Play");
        Assert.Equal("Red Devil", Text("tName"));
    }

    // Rule: StoreManager buys with cash equal to the price; the other version's BuyBt needs more (strict <).
    [Fact]
    public void CashCheck_StoreBuysAtPriceBuyBtNeedsMore()
    {
        Fresh.World("selectCar");
        GameManager.PlayersCASH = 6000;
        Tap("BtShop");
        Assert.Equal((0, "0"), (GameManager.PlayersCASH, GameManager.CarLock[0]));
        Manager m = Podium();
        GameObject buy = m.BuyBT.gameObject;
        GameManager.PlayersCASH = 6000;
        Host.Step();
        Play.Tap("Buy");
        Assert.Equal((6000, "1"), (GameManager.PlayersCASH, GameManager.CarLock[0]));
        GameManager.PlayersCASH = 6001;
        Play.Tap("Buy");
        Assert.Equal((1, "0", false), (GameManager.PlayersCASH, GameManager.CarLock[0], buy.activeSelf));
    }

    // The other garage version: a podium (Manager) with its Buy button (BuyBt) and arrows (SwithCarBt).
    static Manager Podium()
    {
        Fresh.World();
        Host.RegisterScene("Podium", () =>
        {
            var podium = new GameObject("Podium");
            Manager m = (Manager)podium.AddComponent(typeof(Manager));
            m.carSpecsContainer = new GameObject("Specs");
            m.CarNameGUIText = (TextMesh)new GameObject("Name").AddComponent(typeof(TextMesh));
            m.CarPrixGUIText = (TextMesh)new GameObject("Price").AddComponent(typeof(TextMesh));
            m.PlayerCASHGUIText = (GUIText)new GameObject("Cash").AddComponent(typeof(GUIText));
            m.LockedPIC = (GUITexture)new GameObject("Locked").AddComponent(typeof(GUITexture));
            m.RaceBT = (GUITexture)new GameObject("Race").AddComponent(typeof(GUITexture));
            GameObject buy = RaceTests.Pad("Buy", 0.5f);
            m.BuyBT = (GUITexture)buy.GetComponent(typeof(GUITexture));
            buy.AddComponent(typeof(BuyBt));
            var menu = new GameObject("Menu");
            GUITexture[] arrows = { RaceTests.Pad("Left", 0.2f).guiTexture, RaceTests.Pad("Right", 0.8f).guiTexture };
            foreach (GUITexture a in arrows)
            {
                SwithCarBt s = (SwithCarBt)a.gameObject.AddComponent(typeof(SwithCarBt));
                (s.podium, s.Menu, s.leftBT, s.rightBT, s.theManager) = (podium.transform, menu, arrows[0], arrows[1], m);
            }
        });
        Host.LoadScene("Podium");
        return (Manager)GameObject.Find("Podium").GetComponent(typeof(Manager));
    }

    // The garage's other versions: a held arrow touch steps one car, a press while the podium turns is ignored (the
    // card follows the podium), a tap that also comes as a mouse click on Android buys once; StoreManager1
    // names every entry.
    [Fact]
    public void OldGarage_ArrowsStepOnceOneTapBuysOnceLabelsFollow()
    {
        Manager m = Podium();
        Host.Step();
        Play.Touch("Right", 1.5f);
        Assert.Equal(2, m.VoitureActuel);
        Play.Tap("Right");
        Play.Tap("Right");
        Play.Wait(1.2f);
        Assert.Equal((3, -40f, "Orange Devil"), (m.VoitureActuel, m.transform.position.x, m.CarNameGUIText.text));
        Host.Platform = RuntimePlatform.Android;
        Vector3 p = Play.ScreenPoint(GameObject.Find("Buy")).Value;
        Host.Touch(p, TouchPhase.Began);
        Host.SetMouse(p, true);
        Host.Step();
        Host.SetMouse(p, false);
        Host.Step();
        Assert.Equal(65000, GameManager.PlayersCASH);
        Fresh.World("selectCar");
        GameManager.CarLock[1] = "0";
        GameObject old = new GameObject("StoreManager1");
        old.AddComponent(typeof(StoreManager1));
        Host.Step();
        old.SendMessage("GoRight");
        Play.Wait(1.1f);
        Assert.Equal(("Blue Horse", "15 000 $"), (Text("tName"), Text("tPrice")));
    }

    // Home's other version: a mouse held on LoadSceneBT starts one load, with one click sound.
    [Fact]
    public void LoadSceneBT_HeldMouseLoadsOnce()
    {
        Fresh.World();
        AudioSource click = null;
        Host.RegisterScene("Old", () =>
        {
            LoadSceneBT b = (LoadSceneBT)RaceTests.Pad("Go", 0.5f).AddComponent(typeof(LoadSceneBT));
            b.SceneToLoad = "selectCar";
            click = b.ClickSound = (AudioSource)new GameObject("Click").AddComponent(typeof(AudioSource));
        });
        Host.LoadScene("Old");
        Host.SetMouse(Play.ScreenPoint(GameObject.Find("Go")).Value, true);
        Play.Wait(0.4f);
        Host.SetMouse(Vector3.zero, false);
        Assert.Equal(1, click.playCount);
        Play.Wait(0.5f);
        Assert.Equal("selectCar", Scene);
    }

    // Rule: a power-up is refused without enough cash, yet its refund needs none.
    [Fact]
    public void PowerUps_RefusedWithoutCashRefundedAnyway()
    {
        Fresh.World("SelectPowerUp");
        Host.Step();
        GameManager.PlayersCASH = 0;
        GameManager.BonusA = true;
        Tap("ItemA");
        Tap("ItemB");
        Assert.Equal((500, false, false), (GameManager.PlayersCASH, GameManager.BonusA, GameManager.BonusB));
    }

    // Rule: AutoFade loads only after its fade-out and removes itself after the fade-in.
    [Fact]
    public void AutoFade_LoadsAfterFadeOutAndLeavesAfterFadeIn()
    {
        Fresh.World();
        AutoFade.LoadLevel("Home", 1f, 0.5f, Color.black);
        Play.Wait(0.96f);
        Assert.Equal("", Scene);
        Play.Wait(0.1f);
        Assert.Equal("Home", Scene);
        Assert.NotNull(GameObject.Find("AutoFade"));
        Play.Wait(0.5f);
        Assert.Null(GameObject.Find("AutoFade"));
    }
}
