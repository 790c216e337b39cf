/*
 * Play-mode tests that drive the Race1 scene frame by frame through the Fresh, Host, Play and
 * Scenes helpers, then read scene objects, wheel colliders and static GameManager fields to check
 * the race clock, scoring, driving, car resets, pause, damage, cameras and NPC wheels. Most tests
 * start from Fresh.World so the static GameManager state and Time.timeScale do not leak between
 * them, and the small static helpers look objects up again on each access so they keep working
 * after a scene reload. Hold and OldPause build input and a scene by hand.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// A property rather than a field, so each access looks the object up again and still finds it
    /// after a reload.
    /// </summary>
    static LevelManager Lm => Scenes.Find("LevelManager").GetComponent<LevelManager>();
    static GameObject Car => GameObject.Find("Car");
    static carMotor Motor => Car.GetComponent<carMotor>();
    static string Text(string n) => Scenes.Find(n).GetComponent<TextMesh>().text;
    static bool Active(string n) => Scenes.Find(n).activeInHierarchy;
    static Vector3 Pos(string n) => Scenes.Find(n).transform.position;
    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    static GameObject[] Coins => GameObject.FindGameObjectsWithTag("Arche");

    /// <summary>
    /// Waits only when a positive delay is given; the default clock is 30, and the return value is
    /// read after the wait.
    /// </summary>
    static LevelManager Race(float wait = 0f, int time = 30)
    {
        Fresh.World("Race1");
        Lm.time = time;
        if (wait > 0f) Play.Wait(wait);
        return Lm;
    }

    static void Tap(string name)
    {
        // The 0.3 s pause after each tap lets the button's effect run before the next tap or
        // assertion.
        Play.Tap(name);
        Play.Wait(0.3f);
    }

    static void Hold(float seconds, params string[] pads)
    {
        // Steps are taken in 0.02 s units, so the pads stay held for about seconds / 0.02 steps.
        for (int f = 0; f < seconds / 0.02f; f++)
        {
            foreach (string p in pads)
                Host.Touch(Play.ScreenPoint(Scenes.Find(p)).Value, f == 0 ? TouchPhase.Began : TouchPhase.Stationary);
            Host.Step();
        }
    }

    static void Rpm(float rpm)
    {
        // Every wheel collider gets the same rpm, so the motor's gear and brake logic sees a known
        // spin speed.
        foreach (Wheels w in Motor.wheels) w.collider.rpm = rpm;
    }

    static void Upside(float y, float z)
    {
        // A 180° roll about z puts the car on its roof; the height that follows decides whether it
        // lies on the ground (0.2) or hangs in the air (3).
        Car.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
        Car.transform.position = V(0f, y, z);
    }

    // The race (and the clock ending it once): chosen car, a coin per point, countdown, clock, score, results paid, Next.
    [Fact]
    public void Race_SpawnsChosenCarRunsClockAndPaysResults()
    {
        Fresh.World();
        // Set before the load so the spawn picks this car; 680 is that car's power.
        GameManager.SelectedCar = "CAR3";
        Host.LoadScene("Race1");
        LevelManager l = Lm;
        l.time = 3;
        Assert.Equal(680f, Motor.power);
        Assert.Equal(Pos("PlayerSpawn"), Car.transform.position);
        Transform spawns = Scenes.Find("CoinSpawns").transform;
        // Both sides are sorted by z because the tag search is not in child order; equal sequences
        // mean one coin at each spawn point.
        Assert.Equal(Enumerable.Range(0, spawns.childCount).Select(i => spawns.GetChild(i).position).OrderBy(p => p.z),
                     Coins.Select(c => c.transform.position).OrderBy(p => p.z));
        Play.Wait(4.3f);
        Assert.True(Active("CompteARebour"));
        // Drift points show divided by ten, so 1234 reads as "123" in MoneyTXT and ScoreTXT.
        l.driftPoints = 1234;
        Play.Wait(1.2f);
        Assert.False(Active("CompteARebour"));
        Assert.Equal("123", Text("MoneyTXT"));
        // With the clock set to 3 and the countdown just over, one second has gone, leaving "2".
        Assert.Equal("2", Text("Timer"));
        Play.Wait(15f);
        Assert.Equal("0", Text("Timer"));
        Assert.False(Active("InGameGUI"));
        Assert.Equal("123", Text("ScoreTXT"));
        Assert.Equal("85123", Text("PlayerCash"));
        Assert.Equal(85123, ES2.Load<int>("CashB"));
        Assert.True(Active("BtNext"));
        Tap("BtNext");
        Play.Wait(0.1f);
        Assert.Equal("selectCar", Application.loadedLevelName);
    }

    // Rule: BonusA adds 20 s, BonusB doubles drift, BonusC doubles stunts; arches count 40 each; bonuses end with the race.
    [Fact]
    public void Race_BonusesExtendClockAndDoubleDriftAndStunts()
    {
        Fresh.World();
        GameManager.BonusA = GameManager.BonusB = GameManager.BonusC = true;
        Host.LoadScene("Race1");
        LevelManager l = Lm;
        l.time = 1;
        Play.Wait(5.3f);
        // A clock of 1 plus the 20 s from BonusA, read after the countdown.
        Assert.Equal("20", Text("Timer"));
        l.driftPoints = 1234;
        l.stuntPoints = 45.5f;
        l.ArkCollected = 2;
        Play.Wait(29f);
        Assert.Equal("123 x 2", Text("DriftTXT"));
        Assert.Equal("45.5 x 2", Text("StuntTXT"));
        // Two arches at 40 each give the 80.
        Assert.Equal("80", Text("BonusTXT"));
        Assert.Equal("416", Text("ScoreTXT"));
        // 85000 starting cash plus the score of 416.
        Assert.Equal(85416, GameManager.PlayersCASH);
        Assert.False(GameManager.BonusA || GameManager.BonusB || GameManager.BonusC);
    }

    // Keyboard axes give torque and steering, reverse against the spin brakes, Space locks the rear wheels; models sit on the ground.
    [Fact]
    public void Driving_KeyboardAxesDriveSteerBrakeAndHandbrake()
    {
        Race(4.3f);
        Wheels[] w = Motor.wheels;
        Host.SetAxis("Vertical", 1f);
        Host.SetAxis("Horizontal", 1f);
        Play.Wait(0.2f);
        // w[2] is a rear wheel and gets power × 2.5, the first-gear ratio. The front wheel w[0]
        // gets no torque but steers past 25°.
        Assert.Equal(Motor.power * 2.5f, w[2].collider.motorTorque);
        Assert.Equal(0f, w[0].collider.motorTorque);
        Assert.True(w[0].collider.steerAngle > 25f);
        Assert.Equal(0.4f, w[0].wheelPref.position.y, 3);
        // A positive spin with the stick pulled back counts as braking against the motion, so the
        // front wheels get 1000 brake torque while the rear drives in reverse.
        Rpm(100f);
        Host.SetAxis("Vertical", -1f);
        Play.Wait(0.1f);
        Assert.Equal(-Motor.power * 2.5f, w[2].collider.motorTorque);
        Assert.Equal(1000f, w[0].collider.brakeTorque);
        Host.SetKey(KeyCode.Space, true);
        Play.Wait(0.1f);
        // With Space held, the rear wheel w[3] locks at 2300 and the front wheel w[1] keeps the
        // normal 1000.
        Assert.Equal(2300f, w[3].collider.brakeTorque);
        Assert.Equal(1000f, w[1].collider.brakeTorque);
    }

    // Driving on Android (and the pad priorities): pads drive; brake beats accelerate (reverse), left beats right.
    [Fact]
    public void Driving_TouchPadsOnAndroidWithBrakeAndLeftWinning()
    {
        Fresh.World();
        // The platform is set before the load so the scene starts with the touch pads in use.
        Host.Platform = RuntimePlatform.Android;
        Host.LoadScene("Race1");
        Play.Wait(4.3f);
        Wheels[] w = Motor.wheels;
        Hold(0.2f, "AccelBt", "RightBt");
        Assert.Equal(Motor.power * 2.5f, w[2].collider.motorTorque);
        Assert.True(w[0].collider.steerAngle > 20f);
        // All four pads are held at once: brake overrides accelerate (negative torque) and left
        // overrides right (negative steer).
        Hold(0.2f, "AccelBt", "BrakeBt", "RightBt", "LeftBT");
        Assert.Equal(-Motor.power * 2.5f, w[2].collider.motorTorque);
        Assert.True(w[0].collider.steerAngle < -20f);
    }

    // Rule: gears shift one step per physics step, up past maxPower and down below minPower, never out of range.
    [Fact]
    public void Driving_GearsShiftWithinRange()
    {
        Race(4.3f);
        Host.SetAxis("Vertical", 1f);
        // The gear ratio is read back as rear torque divided by power.
        float Ratio() => Motor.wheels[2].collider.motorTorque / Motor.power;
        Rpm(500f);
        Play.Wait(0.1f);
        // At 500 rpm the gear settles on the 1.8 ratio; 2000 rpm climbs to the top ratio of 1, and
        // 0 rpm falls back to the first ratio of 2.5.
        Assert.Equal(1.8f, Ratio(), 3);
        Rpm(2000f);
        Play.Wait(0.1f);
        Assert.Equal(1f, Ratio(), 3);
        Rpm(0f);
        Play.Wait(0.1f);
        Assert.Equal(2.5f, Ratio(), 3);
    }

    // Skidding wheels add drift points, an arch counts and fires the fireworks, the anti-roll bar pushes back.
    [Fact]
    public void Driving_SkidsArchesAndAntiRollBar()
    {
        LevelManager l = Race(4.3f);
        // The coin with the lowest z is taken, so the chosen coin does not depend on search order.
        GameObject coin = Coins.OrderBy(c => c.transform.position.z).First();
        Vector3 at = coin.transform.position;
        Car.transform.position = at;
        Play.Wait(0.2f);
        Assert.Equal(1, l.ArkCollected);
        // Unity's bool conversion of an object is false once it has been destroyed.
        Assert.False(coin);
        Assert.Equal(at, Pos("FeuxArtifice"));
        Assert.True(Scenes.Find("FeuxAvant").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("40", Text("MoneyTXT"));
        Car.transform.position = V(0f, 0.5f, 80f);
        Car.rigidbody.velocity = V(0f, 0f, 30f);
        Wheels[] w = Motor.wheels;
        foreach (Wheels x in w)
        {
            x.collider.isGrounded = true;
            x.collider.groundHit = new WheelHit { sidewaysSlip = 20f, point = x.collider.transform.position - V(0f, 0.5f, 0f) };
        }
        // Giving the two front wheels different contact heights makes one compress more than the
        // other, so the bar pushes +3000 at w[0] and −3000 at w[1].
        w[0].collider.groundHit = new WheelHit { point = w[0].collider.transform.position - V(0f, 0.44f, 0f) };
        w[1].collider.groundHit = new WheelHit { point = w[1].collider.transform.position - V(0f, 0.56f, 0f) };
        Play.Wait(0.2f);
        Assert.True(l.driftPoints >= 40);
        var forces = Car.rigidbody.addedForces;
        Assert.Contains(forces, f => f.position == w[0].collider.transform.position && Mathf.Approximately(f.force.y, 3000f));
        Assert.Contains(forces, f => f.position == w[1].collider.transform.position && Mathf.Approximately(f.force.y, -3000f));
    }

    // An air zone switches to the stunt camera, slows time (the banner waits scaled time), adds points; leaving restores.
    [Fact]
    public void Stunt_AirZoneSlowsTimeAndSwapsCamera()
    {
        LevelManager l = Race(4.3f);
        Vector3 air = Pos("AirZone");
        Car.transform.position = air;
        Play.Wait(0.1f);
        Assert.False(Active("Main Camera"));
        Assert.True(Active("StunCam"));
        // Time is slowed to 0.4 while the car is in the zone.
        Assert.Equal(0.4f, Time.timeScale, 3);
        Assert.True(Active("Stunt1"));
        Assert.True(l.stuntPoints > 0f);
        Play.Wait(3f);
        Assert.True(Active("Stunt1"));
        Car.transform.position = air + V(0f, 0f, 20f);
        Play.Wait(0.1f);
        Assert.True(Active("Main Camera"));
        Assert.False(Active("StunCam"));
        Assert.Equal(1f, Time.timeScale);
        // Once scale is back to 1, 1.5 s is enough for the banner to close.
        Play.Wait(1.5f);
        Assert.False(Active("Stunt1"));
    }

    // Car reset (and the nearest point): the flip button, leaving the map and lying on the roof put the car on the nearest replace point.
    [Fact]
    public void Reset_FlipExitAndRoofUseNearestReplacePoint()
    {
        Race();
        Car.transform.position = V(3f, 0.5f, 50f);
        Car.rigidbody.velocity = V(0f, 0f, 10f);
        Tap("BtPause");
        Tap("BtFlip");
        // From (3, 0.5, 50), the nearest replace point is the one at z = 60. The flip also zeroes
        // velocity and closes the pause screen.
        Assert.Equal(V(0f, 0.5f, 60f), Car.transform.position);
        Assert.Equal(Vector3.zero, Car.rigidbody.velocity);
        Assert.False(Active("PauseScr"));
        Assert.Equal(1f, Time.timeScale);
        Car.transform.position = V(100f, 0.5f, 20f);
        Play.Wait(0.1f);
        // Leaving the map at x = 100, z = 20, the nearest point is the one at z = 0 rather than z
        // = 60.
        Assert.Equal(V(0f, 0.5f, 0f), Car.transform.position);
        Upside(0.2f, 115f);
        Play.Wait(2.2f);
        // On its roof at z = 115, the car is put back at z = 120 after more than 2 s.
        Assert.Equal(V(0f, 0.5f, 120f), Car.transform.position);
    }

    // Rule: the roof timer needs 2 s on the ground in one go; leaving the ground resets it, leaving one of two does not.
    [Fact]
    public void Reset_RoofTimerRestartsWhenLeavingGround()
    {
        Race();
        Upside(0.2f, 100f);
        Play.Wait(1.5f);
        // Lifting to y = 3 for two steps takes the car off the ground, which clears the roof
        // timer.
        Upside(3f, 100f);
        Play.Wait(0.04f);
        Upside(0.2f, 100f);
        Play.Wait(1.5f);
        // 3 s in total but at most 1.5 s in one go, so the car has not moved yet.
        Assert.Equal(V(0f, 0.2f, 100f), Car.transform.position);
        Play.Wait(0.7f);
        // 1.5 + 0.7 = 2.2 s on the ground without a break, so the reset happens.
        Assert.Equal(V(0f, 0.5f, 120f), Car.transform.position);
        // A second ground collider under the car; it is moved away after 1 s while the car still
        // lies on the other ground.
        GameObject cour = new GameObject("SolCour");
        cour.AddComponent(typeof(Collider));
        cour.transform.position = V(0f, -0.5f, 100f);
        cour.transform.localScale = V(10f, 1f, 10f);
        Upside(0.2f, 100f);
        Play.Wait(1f);
        cour.transform.position = V(0f, -0.5f, 200f);
        Play.Wait(1.2f);
        // The timer kept running across that change and fired at about 2.2 s.
        Assert.Equal(V(0f, 0.5f, 120f), Car.transform.position);
    }

    // Pause shows PauseScr and stops the clock; resume runs it; restart from the pause screen reloads with time running.
    [Fact]
    public void Pause_FreezesClockResumesAndRestartsRunning()
    {
        Race(6f);
        Tap("BtPause");
        string t = Text("Timer");
        Assert.True(Active("PauseScr"));
        // Pausing sets the time scale to 0, so the Timer text stays the same for 3 s.
        Assert.Equal(0f, Time.timeScale);
        Play.Wait(3f);
        Assert.Equal(t, Text("Timer"));
        Tap("BtResume");
        Assert.False(Active("PauseScr"));
        Play.Wait(2f);
        Assert.NotEqual(t, Text("Timer"));
        Tap("BtPause");
        Tap("BtRestart");
        Play.Wait(0.1f);
        Assert.Equal("Race1", Application.loadedLevelName);
        // The restart reloads Race1 with the full 30 s clock and scale 1.
        Assert.Equal("30", Text("Timer"));
        Assert.Equal(1f, Time.timeScale);
    }

    // GoHome or GoGarage from a paused race unpauses, so Home or the garage runs.
    [Fact]
    public void Pause_GoHomeOrGarageWhilePausedLeavesTimeRunning()
    {
        // Each pair is the LevelManager message to send and the scene it should load.
        foreach ((string action, string scene) in new[] { ("GoHome", "Home"), ("GoGarage", "selectCar") })
        {
            Race();
            Tap("BtPause");
            // SendMessage calls the method by name on the LevelManager object, without a button.
            Scenes.Find("LevelManager").SendMessage(action);
            Play.Wait(0.1f);
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    // The other version's HomeBt touch loads Home (unpaused), RestartRaceBT's touch loads the selected race.
    [Fact]
    public void OldPauseButtons_TouchReachHomeAndSelectedRace()
    {
        Fresh.World();
        Host.RegisterScene("OldPause", OldPause);
        Host.LoadScene("OldPause");
        // One step runs before pauseTheGame, so the new components have had a frame.
        Host.Step();
        Scenes.Find("PauseManager").GetComponent<PauseManager>().pauseTheGame();
        Play.Touch("HomeBtn");
        Play.Wait(0.1f);
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        GameManager.SelectedRace = "Race2";
        Host.LoadScene("OldPause");
        Play.Touch("RestartBtn");
        Play.Wait(0.1f);
        Assert.Equal("Race2", Application.loadedLevelName);
    }

    /// <summary>
    /// Builds the scene by hand: a LevelManager, a PauseManager with its screen and GUI objects, a
    /// HomeBt pad wired to both, and a RestartRaceBT pad.
    /// </summary>
    static void OldPause()
    {
        LevelManager lm = (LevelManager)new GameObject("LevelManager").AddComponent(typeof(LevelManager));
        PauseManager pm = (PauseManager)new GameObject("PauseManager").AddComponent(typeof(PauseManager));
        pm.pauseScreen = new GameObject("PauseScreen");
        pm.Gui = new GameObject("Gui");
        HomeBt home = (HomeBt)Pad("HomeBtn", 0.3f).AddComponent(typeof(HomeBt));
        home.pManager = pm;
        home.levelmanager = lm;
        Pad("RestartBtn", 0.7f).AddComponent(typeof(RestartRaceBT));
    }

    /// <summary>
    /// GUITexture places its transform in viewport space, so x = 0.3 or 0.7 at height 0.5. A zero
    /// scale leaves the 80×80 pixel inset centred on that point as the whole touch area.
    /// </summary>
    internal static GameObject Pad(string name, float x)
    {
        var go = new GameObject(name);
        go.transform.position = V(x, 0.5f, 0f);
        go.transform.localScale = Vector3.zero;
        ((GUITexture)go.AddComponent(typeof(GUITexture))).pixelInset = new Rect(-40f, -40f, 80f, 80f);
        return go;
    }

    // Damage (and the falloff): a hit dents the body near the contact, more the nearer; Repair morphs it back once.
    [Fact]
    public void Damage_DentsNearContactAndRepairRestores()
    {
        Race(0.1f);
        Mesh mesh = GameObject.Find("Body").GetComponent<MeshFilter>().mesh;
        Vector3[] before = mesh.vertices;
        Vector3 c = Car.transform.position, hit = c + V(0.5f, 0.5f, 0.1f);
        // The hit is off the body's centre, with the normal pointing back toward the centre and a
        // relative speed of 25 along z.
        Host.Collide(Car, Scenes.Find("Sol"), hit, (c - hit).normalized, V(0f, 0f, 25f));
        Vector3[] dent = mesh.vertices;
        // Vertex 7 lies nearer the contact than vertex 3, so it moves more. Vertex 0 lies out of
        // reach and stays put.
        float near = (dent[7] - before[7]).magnitude, far = (dent[3] - before[3]).magnitude;
        Assert.True(near > far && far > 0f);
        Assert.Equal(before[0], dent[0]);
        // Repair, and Repair again while the morph runs: the second click is ignored.
        Vector3 m = V(900f, Screen.height - 319f, 0f);
        // The first click starts the morph and the second comes 0.6 s later while it still runs.
        // The 3 s wait lets it finish, after which every vertex is within 1e-4 of its starting
        // place.
        foreach (float wait in new[] { 0.6f, 3f })
        {
            Host.SetMouse(m, true);
            Host.Step();
            Host.SetMouse(m, false);
            Play.Wait(wait);
        }
        Vector3[] after = mesh.vertices;
        for (int i = 0; i < after.Length; i++) Assert.True((after[i] - before[i]).magnitude < 1e-4f);
    }

    // Chase and stunt cameras, shadow follower, iso camera, rotating coins, fog per camera; garage turntable and orbit camera.
    [Fact]
    public void Cameras_FollowTheCarAndSceneryMoves()
    {
        Race(0.1f);
        Transform coin = Coins[0].transform;
        Quaternion r0 = coin.rotation;
        // Recorders on two cameras capture the fog setting each camera renders with.
        FogSeen main = (FogSeen)Scenes.Find("Main Camera").AddComponent(typeof(FogSeen));
        FogSeen orbit = (FogSeen)Scenes.Find("OrbitCam").AddComponent(typeof(FogSeen));
        Car.transform.position = V(0f, 0.5f, 40f);
        Play.Wait(1f);
        // With the car at z = 40, the chase camera trails it at z = 30 and the stunt camera at z =
        // 24.
        Assert.Equal(30f, Pos("Main Camera").z, 2);
        Assert.Equal(24f, Pos("StunCam").z, 2);
        Assert.Equal(Car.transform.position, Pos("CarShadow"));
        Assert.True(Pos("IsoCam").z > -20f);
        Assert.NotEqual(r0, coin.rotation);
        // Fog is on during the main camera's render, off for the orbit camera, and off again
        // outside both renders.
        Assert.Equal((true, false, false), (main.fog, orbit.fog, RenderSettings.fog));
        Host.LoadScene("selectCar");
        Play.Wait(2f);
        // In the garage, the turntable has turned to 12° after 2 s, and the orbit camera keeps 5
        // units of horizontal distance.
        Assert.Equal(12f, Scenes.Find("car").transform.eulerAngles.y, 1);
        Vector3 d = Pos("CarCam") - Pos("car");
        Assert.Equal(5f, V(d.x, 0f, d.z).magnitude, 1);
        Assert.False(RenderSettings.fog);
    }

    // The fog state a camera renders with.
    class FogSeen : MonoBehaviour
    {
        public bool fog;
        /// <summary>
        /// Unity calls OnPreRender on scripts attached to a camera just before that camera renders.
        /// </summary>
        void OnPreRender() => fog = RenderSettings.fog;
    }

    // NPC wheel models sit on the ground or hang, and a slipping wheel lays a chained skid mark.
    [Fact]
    public void Npc_WheelsFollowAndLaySkidMarks()
    {
        Race(0.1f);
        NPCcar npc = Scenes.Find("NPC1").GetComponent<NPCcar>();
        // A grounded NPC wheel model sits at y = 0.4.
        Assert.Equal(0.4f, npc.wheels[0].wheelPref.position.y, 3);
        WheelCollider w = npc.wheels[2].collider;
        w.isGrounded = true;
        // A sideways slip of 20 on a grounded wheel is enough to lay a mark.
        w.groundHit = new WheelHit { sidewaysSlip = 20f };
        Play.Wait(0.1f);
        markSection[] marks = ((Skidmarks)Object.FindObjectOfType(typeof(Skidmarks))).skidmarks;
        Assert.Equal(V(7.2f, 0f, 8.7f), marks[0].pos);
        // The first section starts a chain with −1, and the next links back to section 0.
        Assert.Equal(-1, marks[0].lastIndex);
        Assert.Equal(0, marks[1].lastIndex);
        w.groundHit = new WheelHit();
        // With the wheel's hit cleared and the car raised to y = 5, the wheel ends its mark chain
        // (−1) and its model hangs at 4.8.
        npc.transform.position = V(8f, 5f, 10f);
        Play.Wait(0.04f);
        Assert.Equal(-1, npc.wheels[2].lastSkidmark);
        Assert.Equal(4.8f, npc.wheels[0].wheelPref.position.y, 3);
    }
}
