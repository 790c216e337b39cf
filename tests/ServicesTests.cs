using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ServicesTests : IDisposable
{
    sealed class Proxy : IWebProxy
    {
        public static Uri Target;
        public ICredentials Credentials { get; set; }
        public Uri GetProxy(Uri u) => Target;
        public bool IsBypassed(Uri u) => Target == null;
    }

    [ModuleInitializer]
    internal static void UseProxy() => HttpClient.DefaultProxy = new Proxy();

    TcpListener server;
    readonly List<string> asked = new List<string>();

    void Serve(params string[] answers)
    {
        server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        Proxy.Target = new Uri("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        TcpListener l = server;
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient c;
                try { c = await l.AcceptTcpClientAsync(); } catch (Exception) { return; }
                try
                {
                    NetworkStream s = c.GetStream();
                    var r = new StreamReader(s);
                    Uri u = new Uri(r.ReadLine().Split(' ')[1]);
                    while (r.ReadLine() is string h && h != "") { }
                    lock (asked) asked.Add(u.PathAndQuery);
                    int i = Array.IndexOf(answers, u.AbsolutePath);
                    byte[] b = Encoding.UTF8.GetBytes(i >= 0 && i % 2 == 0 ? answers[i + 1] : "ok");
                    s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n\r\n"));
                    s.Write(b);
                }
                catch (Exception) { }
                c.Dispose();
            }
        });
    }

    public void Dispose()
    {
        Proxy.Target = null;
        server?.Stop();
    }

    // Runs frames until the server has seen a request that fits, for at most five seconds (fetches pace the frames).
    bool Asked(Func<string, bool> fits)
    {
        for (int n = 0; n < 250; n++, Host.Step())
            lock (asked) if (asked.Any(fits)) return true;
        return false;
    }

    static GameServicesLib Gs => GameServicesLib.instance;
    static bool Logged(string s) => Host.Log.Any(l => l.Contains(s));

    static GameServicesLib Home()
    {
        Fresh.World("Home");
        Play.Wait(2.5f);
        return Gs;
    }

    // Through the server the check finds the network and signs in; leaderboard shown, score reaches Social.
    [Fact]
    public void Home_ConnectionCheckSignsInAndLeaderboardReachesSocial()
    {
        Serve();
        Assert.True(Home().HasNetworkConnection);
        Assert.True(Social.localUser.authenticated);
        Play.Tap("BtRank");
        Play.Wait(0.5f);
        Assert.True(Logged("leaderboard UI shown: LEADERBOARD_ID_PLACEHOLDER"));
        Gs.SendMessage("submitScore", "board/4200");
        Assert.Contains((4200L, "board"), Social.ReportedScores);
    }

    // Without the server: no connection, InitAll skipped, no sign-in; an offline score rechecks and finds the server back.
    [Fact]
    public void Home_WithoutServerNothingRunsUntilRecheck()
    {
        GameServicesLib gs = Home();
        Play.Tap("BtRank");
        Play.Wait(0.5f);
        Assert.False(gs.HasNetworkConnection || gs.supersonicVideoInit || Social.localUser.authenticated);
        Serve();
        gs.SendMessage("submitScore", "board/4200");
        Play.Wait(2.5f);
        Assert.True(gs.HasNetworkConnection && Social.localUser.authenticated);
    }

    // Personal ads: an 8-field answer sets the promo config; a short one falls back to the defaults.
    [Fact]
    public void Home_PersonalAdsConfigParsedOrDefaulted()
    {
        GameServicesLib gs = Ads("0###market://promo###pic.example/p.png###admob###1###2.5###5###1");
        Assert.Equal(("market://promo", "admob", 5, 5), (gs.AutoPromoMarketUrl, gs.CurrentAdNetwork, gs.Frequence, GameManager.frequencePub));
        Dispose();
        gs = Ads("0###market://promo");
        Assert.Equal(("def", "defnet", 3), (gs.AutoPromoMarketUrl, gs.CurrentAdNetwork, GameManager.frequencePub));
    }

    GameServicesLib Ads(string answer)
    {
        Serve("/adz/_call.php", answer);
        Fresh.World("Home");
        Gs.defaultMarketUrl = "def";
        Gs.defaultAdNetwork = "defnet";
        Play.Wait(3f);
        return Gs;
    }

    // Packs and video: the stand-ins answer unpaid and no video; only a paid pack or a credit adds 10000 each.
    [Fact]
    public void Garage_PackAndVideoAddCashOnlyWhenPaid()
    {
        Serve();
        Fresh.World("selectCar");
        Play.Wait(2.5f);
        Play.Tap("btmoredolls");
        Play.Wait(1f);
        Play.Tap("BtPackA");
        Play.Tap("BtVideo");
        Play.Wait(0.5f);
        Assert.True(Logged("purchaseFailedEvent") && Logged("RVShowFail"));
        Assert.Equal(85000, GameManager.PlayersCASH);
        OpenIABEventManager.RaisePurchaseSucceeded("packa");
        SupersonicEvents.RaiseAdCredited(1);
        Play.Wait(0.1f);
        Assert.Equal("105000 T$", Scenes.Find("PlayerCash").GetComponent<TextMesh>().text);
    }

    // Analytics: opening the buy-more panel logs the page to the analytics server.
    [Fact]
    public void Garage_BuyMoreLogsAnalyticsPage()
    {
        Serve();
        Fresh.World("selectCar");
        Play.Tap("btmoredolls");
        Assert.True(Asked(a => a.StartsWith("/collect?") && a.Contains("cd=BuyMoreClick")));
    }

    // The first services object outlives the loads: Home -> Play -> selectCar keeps it alone (with its
    // sound), it logs the new scene through OnLevelWasLoaded, and a paid pack reaches one handler.
    [Fact]
    public void Services_OneObjectKeptAcrossScenes()
    {
        Serve();
        GameServicesLib home = Home();
        Play.Tap("T_0016_BT_Play");
        Play.Wait(4f);
        Assert.Equal("selectCar", Application.loadedLevelName);
        Assert.Same(home, Gs);
        Assert.Same(home.gameObject, GameObject.Find("GameServicesLib"));
        Assert.True(home.pictureSound);
        Assert.True(Asked(a => a.StartsWith("/collect?") && a.Contains("cd=selectCar")));
        OpenIABEventManager.RaisePurchaseSucceeded("packa");
        Assert.Equal(95000, GameManager.PlayersCASH);
    }

    // Interstitial: with a fetched frequence of 2 the second race left shows the ad; with no config none shows.
    [Fact]
    public void Race_LeavingShowsInterstitialEveryFrequenceGames()
    {
        Serve("/adz/_call.php", "0###market://promo###pic.example/p.png###admob###1###2.5###2###1");
        LeaveTwoRaces(true);
        Assert.Single(Host.Log, l => l == "Interstitial shown");
        LeaveTwoRaces(false);
        Assert.Equal(2, GameManager.NombreDePartie);
        Assert.DoesNotContain(Host.Log, l => l == "Interstitial shown" || l.Contains("Exception"));
    }

    // Race1 on Android, services connected (with or without the personal-ads config); from the pause screen's
    // touch buttons GoGarage, then RestartLevel.
    static void LeaveTwoRaces(bool config)
    {
        Fresh.World("Race1");
        Host.Platform = RuntimePlatform.Android;
        Gs.enablePersonalAds = config;
        Play.Wait(5f);
        Play.Touch("BtPause");
        Play.Wait(0.5f);
        Play.Touch("BtGarage");
        Play.Wait(1f);
        Host.LoadScene("Race1");
        Play.Wait(5f);
        Play.Touch("BtPause");
        Play.Wait(0.5f);
        Play.Touch("BtRestart");
        Play.Wait(1f);
    }

    // Screenshot: key U captures it for the wall; Facebook and native share post the screenshot just taken.
    [Fact]
    public void Home_ScreenshotToWallFacebookAndNativeShare()
    {
        Serve();
        GameServicesLib gs = Home();
        Play.Key("U");
        Play.Wait(3.5f);
        gs.gameObject.SendMessage("LoadImageOnWall");
        Play.Wait(0.5f);
        Assert.NotNull(Scenes.Find("planeImage").renderer.material.mainTexture);
        gs.SendMessage("PostToFacebook", "Drift!");
        Play.Wait(0.2f);
        Assert.True(Logged("POST me/photos: image=screenshot.png"));
        Host.Platform = RuntimePlatform.Android;
        gs.SendMessage("PostWithNativeShare", "Drift!");
        Play.Wait(0.2f);
        Assert.True(Logged("startActivity"));
        string shared = Path.Combine(Application.persistentDataPath, "screenshot.png");
        Assert.True(Logged("parse(file:///" + shared + ")") && !Logged("setType(text/plain)"));
        Assert.Equal(gs.imageToPost, File.ReadAllBytes(shared));
    }

    // Rate: the rate button opens the store page.
    [Fact]
    public void Home_RateOpensStorePage()
    {
        Home();
        Play.Tap("BtRate");
        Play.Wait(0.5f);
        Assert.Contains("OpenURL: market://details?id=com.example.driftracing", Host.Log);
    }
}
