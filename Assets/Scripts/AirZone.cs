/*
 * Acts as a trigger volume for jumps. While the player is inside during a started, unpaused game
 * that allows slow motion, it adds stunt points, slows time, shows the air-time text and switches
 * to the StunCam camera and its listener. Leaving the zone restores normal time and the main
 * camera. Start has to find the LevelManager, Main Camera, StunCam and Music objects by name
 * before any trigger fires, because every handler uses them. Entry, stay and exit all check the
 * same four conditions.
 */
using System;
using UnityEngine;

[Serializable]
public class AirZone : MonoBehaviour
{
    public LevelManager levelmanager;
    private bool Collided;
    private Camera cameraToSwap;
    private Camera baseCamera;
    private AudioSource Music;
    private AudioListener Cam2audio;
    private AudioListener Cam1audio;
    private float SlowDown;
    private float NormalSpeed;
    private GameObject gsl;
    public float Counter;
    public bool inTheAir;
    public GUIText AirTimeText;
    private bool once;
    public AirZone()
    {
        // This is the time scale while in the air; on exit Time.timeScale is set back to
        // NormalSpeed.
        this.SlowDown = 0.4f;
        this.NormalSpeed = 1f;
    }
    public virtual void Start()
    {
        this.gsl = GameObject.Find("GameServicesLib");
        this.once = false;
        this.AirTimeText.gameObject.SetActive(false);
        this.levelmanager = (LevelManager)GameObject.Find("LevelManager").GetComponent(typeof(LevelManager));
        this.Counter = 0f;
        this.baseCamera = GameObject.Find("Main Camera").GetComponent(typeof(Camera)) as Camera;
        this.Cam1audio = GameObject.Find("Main Camera").GetComponent(typeof(AudioListener)) as AudioListener;
        this.Cam2audio = GameObject.Find("StunCam").GetComponent(typeof(AudioListener)) as AudioListener;
        // Until the player enters a zone, only the main camera's view and listener are active.
        this.Cam2audio.enabled = false;
        this.cameraToSwap = GameObject.Find("StunCam").GetComponent(typeof(Camera)) as Camera;
        this.cameraToSwap.enabled = false;
        this.Music = (AudioSource)GameObject.Find("Music").GetComponent(typeof(AudioSource));
    }
    public virtual void Update()
    {
    }
        public virtual void OnTriggerStay(Collider other)
        {
            if (other.tag == "Player" && this.levelmanager.gameStarted && !this.levelmanager.canNotSlowMotion && !this.levelmanager.gamePaused)
            {
                // This runs on every physics step inside the zone, so the points grow with the
                // number of steps spent there.
                this.levelmanager.stuntPoints = this.levelmanager.stuntPoints + 4;
                this.inTheAir = true;
                // Lerp clamps its factor at 1, so once Time.time passes about 0.83 seconds this
                // sets the scale straight to 0.4.
                Time.timeScale = Mathf.Lerp(this.NormalSpeed, this.SlowDown, Time.time * 1.2f);
            }
        }
    public virtual void OnTriggerEnter(Collider other)
    {
        Debug.Log("Début de collisison " + other.name);
        // The air-time text is shown only for the player in a running game, as it is hidden only
        // when the player leaves.
        if (other.tag == "Player" && this.levelmanager.gameStarted && !this.levelmanager.canNotSlowMotion && !this.levelmanager.gamePaused)
        {
            this.AirTimeText.gameObject.SetActive(true);
            this.switchToSlowCamera();
            Debug.Log("showStunt called in airZone");
            // LevelManager receives showStunt with the value 1.
            this.levelmanager.SendMessage("showStunt", 1);
        }
    }
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && this.levelmanager.gameStarted && !this.levelmanager.canNotSlowMotion && !this.levelmanager.gamePaused)
        {
            this.inTheAir = false;
            this.AirTimeText.gameObject.SetActive(false);
            Time.timeScale = this.NormalSpeed;
            this.switchToPursuitCamera();
        }
    }
    public virtual void switchToPursuitCamera()
    {
        Debug.Log("Switch to Pursuit");
        // The listeners are swapped along with the cameras so that exactly one of the two
        // listeners is enabled.
        this.cameraToSwap.gameObject.SetActive(false);
        this.baseCamera.gameObject.SetActive(true);
        this.cameraToSwap.camera.enabled = false;
        this.Cam2audio.enabled = false;
        this.Cam1audio.enabled = true;
    }
    public virtual void switchToSlowCamera()
    {
        Debug.Log("Switch to Slow mot cam");
        this.cameraToSwap.gameObject.SetActive(true);
        this.Cam2audio.enabled = true;
        this.Cam1audio.enabled = false;
        this.cameraToSwap.camera.enabled = true;
        this.baseCamera.gameObject.SetActive(false);
    }
    public virtual void Main()
    {
    }
}
