/*
 * Runs one timed driving level: Awake places the selected car at a random spawn point, scatters
 * coins and hides marker objects, and Start hides the result panels and launches the countdown
 * coroutine. When the countdown ends, gameStarted is set and two repeating invokes begin: Clock
 * ticks the time limit each second and updateScore refreshes the score label every tenth of a
 * second. When time reaches zero, Clock stops itself and starts GameOver, which after one second
 * runs RaceResults to reveal the score breakdown, add it to GameManager.PlayersCASH and call
 * GameManager.saveProgress. Pause toggles Time.timeScale, and the navigation methods unpause
 * before loading the "Loading" scene.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Holoville.HOTween;

[System.Serializable]
[RequireComponent (typeof (AudioSource))]
public class LevelManager : MonoBehaviour {
    /// <summary>
    /// Seconds left in the race; Clock takes one away per second once the countdown has finished,
    /// and Start adds 20 when GameManager.BonusA is set.
    /// </summary>
    public int time = 30;
    public int countDownTime = 10;
    public TextMesh TimerLabel;
    public GameObject controleGUI;
    public Camera TheCamera;
    public GameObject[] StartPoint;
    public string Vehicle = "Q7BRA";
    public Array VehiclesArray = new Array(new object[] {"Mini", "M3", "M3Black", "Cayenne"});
    public GameObject EndRaceGUIContainer;
    public AudioSource GameMusic;
    public AudioSource EndMusic;
    public GameObject BlackMASK;
    public AudioSource ImpactSound;
    public AudioSource SwooshSound;
    public int PackFounded;
    public int ArkCollected;
    public float score;
    public int driftPoints;
    public float stuntPoints;
    public int AirTimeBonus;
    [System.NonSerialized]
    public static bool gameEnded;
    [System.NonSerialized]
    public bool gameStarted;
    [System.NonSerialized]
    public bool canNotSlowMotion;
    Analytics Stats;
    TextMesh ScoreGui;
    /// <summary>
    /// Points per ArkCollected, used by both the live score and the results breakdown: 3 collected
    /// at 40 gives 120.
    /// </summary>
    public int ArcheScorePoint = 40;
    public GameObject CoinSpawnGObj;
    public GameObject CoinPrefab;
    GameObject PauseSCR;
    public bool GamePaused;
    public GameObject Car;
    Transform RaceResultPanel;
    Transform wellDoneMessage;
    Transform Stunt1;
    Transform Stunt2;
    Transform Stunt3;
    public GameObject[] replacePoints;
    GameObject AdManagerObj;
    int finalscore;
    GameObject BtNext;
    [System.NonSerialized]
    public bool gamePaused;
    
    public virtual void Awake () {
        // At least one object tagged PlayerSpawn must exist, because one of them is indexed below
        // to place the car.
        StartPoint = GameObject.FindGameObjectsWithTag("PlayerSpawn");
        replacePoints = GameObject.FindGameObjectsWithTag("ReplaceCar");
        GameObject[] collZones = GameObject.FindGameObjectsWithTag("AirZone");
        // Replace points and air zones stay active but invisible: only their renderers are turned
        // off, so NearestReplace can still read the replace points' positions.
        foreach (GameObject point in replacePoints)
        point.renderer.enabled = false;

        foreach (GameObject zone in collZones)
        zone.renderer.enabled = false;

        // GameObject.Find only returns active objects, so the pause screen is looked up first,
        // kept in PauseSCR for Pause, and only then hidden.
        PauseSCR = GameObject.Find("PauseScr");
        PauseSCR.SetActive(false);

        Transform t;
        // The integer Random.Range excludes its upper bound, so 3 spawn points give index 0, 1 or
        // 2.
        t  = StartPoint[Random.Range(0,StartPoint.Length)].transform;

        // The car prefab is loaded from Resources by the name in GameManager.SelectedCar. The
        // clone is renamed to "Car" in place of the "(Clone)" name Unity gives it.
        Car = Instantiate(Resources.Load(GameManager.SelectedCar), t.position , t.rotation )  as GameObject;

        Car.name = "Car"; 
        GameObject[] spawnCoinPoints;
        spawnCoinPoints = GameObject.FindGameObjectsWithTag("CoinSpawn");
        Debug.Log("spawnCoinPoints : " + spawnCoinPoints.Length);

        var total = spawnCoinPoints.Length;
        var wanted = 39;
        var sample = RandFuncs.SampleRemove(total,wanted);
        // The sampled spawn points get a coin: 39 drawn at random, or every point when there are fewer.
        for(var x = 0; x < sample.Length; x++)
        {
         Instantiate(CoinPrefab,spawnCoinPoints[sample[x]].transform.position, spawnCoinPoints[sample[x]].transform.rotation);
        }
        
        // The stunt banners are found while still active and then hidden; showStunt shows them
        // again.
        Stunt1 = GameObject.Find("Stunt1").transform;
        Stunt2 = GameObject.Find("Stunt2").transform;
        Stunt3 = GameObject.Find("Stunt3").transform;
        Stunt1.gameObject.SetActive(false);
        Stunt2.gameObject.SetActive(false);
        Stunt3.gameObject.SetActive(false);
        
        // With any control type but "touch", the on-screen LeftBT and RightBt buttons are switched
        // off.
        if (GameManager.controlType == "touch"){
                
        }else {
            
             GameObject.Find("LeftBT").SetActive(false);
             GameObject.Find("RightBt").SetActive(false);
            }
            // CoinSpawnGObj is switched off whatever the control type.
            CoinSpawnGObj.SetActive(false);
            GameMusic = GameObject.Find("Music").GetComponent(typeof(AudioSource)) as AudioSource;
            EndMusic = GameObject.Find("EndMusic").GetComponent(typeof(AudioSource)) as AudioSource;
    }
    
    /// <summary>
    /// Activates the banner and sets its world y to 200. It then tweens its local position to (0,
    /// -96, 0) in 0.2 s, holds for 2 s, tweens back to local y 200 and deactivates it 0.5 s later,
    /// about 2.7 s in all.
    /// </summary>
    public virtual IEnumerator ShowAndhideAferDelay (Transform t) {
        t.gameObject.SetActive(true);
        
        Vector3 startPos = t.transform.position;
        startPos.y = 200;
        t.transform.position = startPos;
        var parms3 = new TweenParms().Prop("localPosition", new Vector3(0, -96, 0)).Ease(EaseType.EaseInOutExpo);
        HOTween.To(t.transform, .2f, parms3);
        
        yield return new WaitForSeconds(2);
        
        parms3 = new TweenParms().Prop("localPosition", new Vector3(0, 200, 0)).Ease(EaseType.EaseInOutExpo);
        HOTween.To(t.transform, .2f, parms3);
        yield return new WaitForSeconds(0.5f);
        t.gameObject.SetActive(false);
        
        
    }
    
    public virtual void showStunt (int n) {
        // n picks the banner: 2 and 3 show Stunt2 and Stunt3, any other value Stunt1.
        StartCoroutine(ShowAndhideAferDelay(n == 3 ? Stunt3 : n == 2 ? Stunt2 : Stunt1));
    }

    public virtual void Start () {
    AdManagerObj = GameObject.Find("AdManager");
        Debug.Log("GameStart");
        gameStarted = false;
        canNotSlowMotion = false;
        AirTimeBonus = 0;
        gamePaused = false;

        // The results panel and the well-done message are found while active and hidden here, so
        // RaceResults can show them later.
        RaceResultPanel = GameObject.Find("RaceResults").transform;
        RaceResultPanel.gameObject.SetActive(false);
        wellDoneMessage = GameObject.Find("wellDone").transform;
        wellDoneMessage.gameObject.SetActive(false);
        ScoreGui = GameObject.Find("MoneyTXT").GetComponent(typeof(TextMesh)) as TextMesh;
        // The countdown starts before BonusA adds its 20 seconds, but Clock only runs after the
        // countdown, so the extra time is in place before the first tick.
        StartCoroutine(decompte());
        if (GameManager.BonusA){
            time += 20;
        }
    }
    
    /// <summary>
    /// Tweens CompteARebour to local y -687, -450, -235 and +24, each tween taking 0.5 s and
    /// starting 1.05 s after the last. It then starts the race while sliding the object to y 300
    /// and deactivates it 1.05 s later.
    /// </summary>
    public virtual IEnumerator decompte () {
        var CompteARebour = GameObject.Find("CompteARebour");
        var btDelay = 1.05f;
        var twTime = 0.5f;
        CompteARebour.gameObject.SetActive(true);

        var parms = new TweenParms().Prop("localPosition", new Vector3(0, -687, 0)).Ease(EaseType.EaseInOutExpo);
        
        HOTween.To(CompteARebour.transform, twTime, parms);
        yield return new WaitForSeconds(btDelay);
        
        var parms2 = new TweenParms().Prop("localPosition", new Vector3(0, -450, 0)).Ease(EaseType.EaseInOutExpo);
        HOTween.To(CompteARebour.transform, twTime, parms2);
        yield return new WaitForSeconds(btDelay);
        
        var parms3 = new TweenParms().Prop("localPosition", new Vector3(0, -235, 0)).Ease(EaseType.EaseInOutExpo);
        HOTween.To(CompteARebour.transform, twTime, parms3);
        yield return new WaitForSeconds(btDelay);

        var parms4 = new TweenParms().Prop("localPosition", new Vector3(0, +24, 0)).Ease(EaseType.EaseInOutExpo);
        HOTween.To(CompteARebour.transform, twTime, parms4);
        yield return new WaitForSeconds(btDelay);

        var parms5 = new TweenParms().Prop("localPosition", new Vector3(0,300, 0)).Ease(EaseType.EaseInOutExpo);
        HOTween.To(CompteARebour.transform, twTime, parms5);
        
        gameStarted = true;
        // Clock first fires one second after this point and updateScore after 0.1 s.
        InvokeRepeating("Clock", 1, 1);
        InvokeRepeating("updateScore",0.1f,0.1f);
        yield return new WaitForSeconds(btDelay);
        CompteARebour.gameObject.SetActive(false);


    }
    /// <summary>
    /// Starting from 30, the first tick shows 29. Once time reaches 0, the clock stops and the end
    /// sequence begins.
    /// </summary>
    public virtual void Clock () {
        time--;
        TimerLabel.text = time.ToString();
        if (time <= 0) {
            StopClock();
            StartCoroutine(GameOver("timesup"));
            canNotSlowMotion = true;
            // timeScale is reset to 1 and canNotSlowMotion is set, so the results sequence, which
            // waits in scaled time, runs at normal speed. The music is also swapped for the end
            // track.
            Time.timeScale = 1;
            GameMusic.volume = 0;
            EndMusic.volume = 0.25f;
            EndMusic.Play();
        }
    }
    
    public virtual void cleanInvokes () {
        // Only Clock is cancelled; updateScore keeps running until RaceResults cancels it.
        CancelInvoke("Clock");
    }
    
    public virtual IEnumerator GameOver (string reason) {
        cleanInvokes();
        controleGUI.gameObject.SetActive(false);
        // "timesup" and "crash" clear gameStarted, which also stops updateScore from writing the
        // label. Any other reason leaves it unchanged.
        if (reason == "timesup")
            gameStarted = false;
        if (reason == "crash")
            gameStarted = false;

        yield return new WaitForSeconds(1);
        StartCoroutine(RaceResults());
    }
    
    /// <summary>
    /// Builds the score from scratch on every call, drift by integer division and stunt points
    /// truncated: driftPoints 1234, stuntPoints 50.5 and ArkCollected 2 give 123, then 173, then
    /// 253. The value is updated even when the label is not, and RaceResults uses it as its base.
    /// </summary>
    public virtual void updateScore () {
        finalscore = driftPoints / 10;
        finalscore = (int)(finalscore + stuntPoints);
        finalscore += ArkCollected * ArcheScorePoint;
        if (gameStarted && !GamePaused)
        ScoreGui.text = "" + finalscore;
    }
    public virtual IEnumerator RaceResults () {
        // Cancelling updateScore first freezes finalscore, so the bonus additions below are not
        // overwritten by the next tick.
        CancelInvoke("updateScore");
        GameObject.Find("InGameGUI").SetActive(false);
        wellDoneMessage.gameObject.SetActive(true);
        
        // The message starts at world y -200 and springs to local (0, 0, 15).
        Vector3 wdPos = wellDoneMessage.transform.position;
        wdPos.y = -200;
        wellDoneMessage.transform.position = wdPos;
        var parmsWD = new TweenParms().Prop("localPosition", new Vector3(0, 0, 15)).Ease(EaseType.EaseOutElastic);
        HOTween.To(wellDoneMessage.transform, 1, parmsWD);
        yield return new WaitForSeconds(2);
        
        var parmsWD2 = new TweenParms().Prop("localPosition", new Vector3(0, -200, 15)).Ease(EaseType.EaseOutElastic);
        HOTween.To(wellDoneMessage.transform, 1, parmsWD2);
        
        RaceResultPanel.gameObject.SetActive(true);

        Vector3 panelPos = RaceResultPanel.transform.position;
        panelPos.y = -300;
        RaceResultPanel.transform.position = panelPos;

        // The Next button and the text fields are found while active, then hidden and shown one at
        // a time, tdelay or half of it apart.
        BtNext = GameObject.Find("BtNext");
        BtNext.SetActive(false);

        var btxt = GameObject.Find("BonusTXT").GetComponent(typeof(TextMesh)) as TextMesh;
        btxt.gameObject.SetActive(false);

        var drxt = GameObject.Find("DriftTXT").GetComponent(typeof(TextMesh)) as TextMesh;
        drxt.gameObject.SetActive(false);

        var stxt = GameObject.Find("StuntTXT").GetComponent(typeof(TextMesh)) as TextMesh;
        stxt.gameObject.SetActive(false);

        var totaltxt = GameObject.Find("ScoreTXT").GetComponent(typeof(TextMesh)) as TextMesh;
        totaltxt.gameObject.SetActive(false);

        var totalCash = GameObject.Find("PlayerCash").GetComponent(typeof(TextMesh)) as TextMesh;
        totalCash.gameObject.SetActive(false);



        var parms2 = new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutElastic);
        HOTween.To(RaceResultPanel.transform, 1, parms2);

        var tdelay = 0.75f;
        yield return new WaitForSeconds(tdelay);

        drxt.gameObject.SetActive(true);
        var drscore = driftPoints / 10;
        drxt.text = "" + drscore;
        
        yield return new WaitForSeconds(tdelay/2);
        // BonusB doubles the drift share by adding it once more: with 123 the label reads "123 x
        // 2" and finalscore gains another 123.
        if (GameManager.BonusB){
            drxt.text = "" + drscore + " x 2";
            finalscore = finalscore + drscore;
        }
        
        yield return new WaitForSeconds(tdelay);
        stxt.gameObject.SetActive(true);
        stxt.text = "" + stuntPoints;
        
        yield return new WaitForSeconds(tdelay/2);
        // BonusC does the same for stunt points, truncating the fraction when it is added.
        if (GameManager.BonusC){
            stxt.text = "" + stuntPoints + " x 2";
            finalscore = (int)(finalscore + stuntPoints);
        }

        yield return new WaitForSeconds(tdelay);
        btxt.gameObject.SetActive(true);
        var arkscore = ArkCollected * ArcheScorePoint;
        btxt.text = "" + arkscore;

        // Cash is credited after both bonuses, so the saved total and the PlayersCASH label shown
        // below include them.
        GameManager.PlayersCASH += finalscore;
        GameManager.saveProgress();

        yield return new WaitForSeconds(tdelay);
        totaltxt.gameObject.SetActive(true);
        totaltxt.text = "" + finalscore;
        
        yield return new WaitForSeconds(tdelay);
        totalCash.gameObject.SetActive(true);
        totalCash.text = "" + GameManager.PlayersCASH;

        yield return new WaitForSeconds(tdelay);
        BtNext.SetActive(true);
        
        // The bonuses are cleared at the end of the results, so each one applies to a single race.
        GameManager.BonusA = false;
        GameManager.BonusB = false;
        GameManager.BonusC = false;
    }
    
    public virtual void showContinueBT () {
     Debug.Log("ShowContinueBT");
    }
    
    public virtual void StopClock () {
        CancelInvoke("Clock");
    }
    
    /// <summary>
    /// A toggle: the first call freezes time with timeScale 0, which also holds WaitForSeconds
    /// waits and physics, and the next call restores it to 1.
    /// </summary>
    public virtual void Pause () {
        if (!gamePaused){
            gamePaused = true;
            PauseSCR.SetActive(true);
            Time.timeScale = 0;
            Debug.Log("Game Paused");
            }else{
                gamePaused = false;
                PauseSCR.SetActive(false);
                Time.timeScale = 1;
                Debug.Log("Game UNPaused");
            }
    }
    
    /// <summary>
    /// Compares squared distances, which keeps the same order without a square root. It returns
    /// null when replacePoints is empty, and on a tie the earlier point wins.
    /// </summary>
    public virtual Transform NearestReplace () {
        var bestDistance = Mathf.Infinity;
        Transform bestTarget = null;
        foreach (GameObject go in replacePoints){
            var replacePosition = go.transform.position;
            var dSqrToTarget = (replacePosition - Car.transform.position).sqrMagnitude;
            if (dSqrToTarget < bestDistance){
                bestTarget = go.transform;
                bestDistance = dSqrToTarget;
            }
        }
        return bestTarget;
    }
    
    /// <summary>
    /// Puts the car on the nearest replace marker with zero velocity. Because Pause toggles,
    /// passing true resumes a paused game.
    /// </summary>
    public virtual void flipcar (bool isPaused) {
        var bestTarget = NearestReplace();
        Car.transform.position = bestTarget.position;
        Car.transform.rotation = bestTarget.rotation;
        Car.rigidbody.velocity = Vector3.zero;
        if (isPaused)
            Pause();
    }

    public virtual void GoGarage () {
        Debug.Log("GoGarage");
        // Unpausing first puts timeScale back to 1, since Time.timeScale is global and would
        // otherwise stay 0 in the next scene.
        if (gamePaused){       
            Pause();
        }
        GameManager.levelToLoad = "selectCar";
        Application.LoadLevel("Loading");
        AdManagerObj.SendMessage("ShowFullScreenAd");
        GameManager.CurrentScene = 0;
    }
    
    public virtual void GoHome () {
    
        Debug.Log("GoHome");
        if (gamePaused){       
            Pause();
        }
        GameManager.CurrentScene = 0;
        GameManager.levelToLoad = "Home";
        Application.LoadLevel("Loading");
    }
    
    public virtual void RestartLevel () {
        Debug.Log("RestartLevel");
         if (gamePaused){       
            Pause();
        }
        // Restarting stores the current scene's name as the level to load after the Loading scene.
        GameManager.levelToLoad = Application.loadedLevelName;
        Application.LoadLevel("Loading");
        AdManagerObj.SendMessage("ShowFullScreenAd");
    }
}
