/*
 * Holds the game's shared state in static fields: car and track tables, unlock flags, cash, the
 * selected car and race, and the scene to load next. The buy methods and addMoney change cash and
 * flags and then save through ES2. Start, on the instance, sets the mobile flag and reloads saved
 * data. Car arrays run in parallel, as do track arrays, all indexed from 0.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GameManager : MonoBehaviour
{
	[NonSerialized]
	public static int CurrentScene;
	
	[NonSerialized]
	public static int lastPurchasedCar;
	
	[NonSerialized]
	public static int lastPurchasedTrack;
	
	[NonSerialized]
	public static string levelToLoad;
	
	[NonSerialized]
	public static int NombreDePartie;
	
	[NonSerialized]
	public static string[] Scenes = new string[]{ "SelectCarScene", "SelectTrackScene", "SelectPowerScene" };
	
	[NonSerialized]
	public static string[] CarNames = new string[]{ "Red Devil", "Blue Horse", "Orange Devil", "Yellow Sportster", "Green Panthera", "Turbo Police Devil" };

	[NonSerialized]
	public static string[] CarPrefabName = new string[]{ "CAR1", "CAR2", "CAR3", "CAR4", "CAR5", "CAR6" };

	/// <summary>
	/// One flag per car, in CarNames order: "1" is locked, and buyCar writes "0".
	/// </summary>
	[NonSerialized]
	public static string[] CarLock = new string[]{ "1", "1", "1", "1", "1", "1" };

	[NonSerialized]
	public static int[] CarCost = new int[]{ 6000, 15000, 20000, 25000, 30000, 40000 };

	/// <summary>
	/// Display text only; the prices used in code come from CarCost.
	/// </summary>
	[NonSerialized]
	public static string[] CarCostHuman = new string[]{ "6000 $", "15 000 $", "20 000 $", "25 000 $", "30 000 $", "40 000 $" };

	[NonSerialized]
	public static string[] TrackNames = new string[]{ "Level 1", "Level 2", "Level 3" };

	[NonSerialized]
	public static string[] TrackPrefabName = new string[]{ "Race1", "Race2", "Race3" };

	/// <summary>
	/// Track flags, with the same encoding as CarLock and the same index as TrackCost.
	/// </summary>
	[NonSerialized]
	public static string[] TrackLock = new string[]{ "1", "1", "1" };

	[NonSerialized]
	public static int[] TrackCost = new int[]{ 5000, 10000, 20000 };

	[NonSerialized]
	public static string[] TrackCostHuman = new string[]{ "5000 $", "10 000 $", "20 000 $" };

	[NonSerialized]
	public static string controlType = "touch";

	[NonSerialized]
	public static bool mobile = true;

	[NonSerialized]
	public static string SelectedCar = "CAR1";

	[NonSerialized]
	public static string SelectedRace = "Race1";

	/// <summary>
	/// Starting cash, which stays only when no save exists.
	/// </summary>
	[NonSerialized]
	public static int PlayersCASH = 85000;

	[NonSerialized]
	public static bool BonusA;

	[NonSerialized]
	public static bool BonusB;

	[NonSerialized]
	public static bool BonusC;

	/// <summary>
	/// How often a full-screen ad shows, as the services' distant config sets it.
	/// </summary>
	[NonSerialized]
	public static int frequencePub;

	/// <summary>
	/// The GameManager object's own AudioSource, played when cash is credited; set in Start.
	/// </summary>
	[NonSerialized]
	public static AudioSource cashSound;

	/// <summary>
	/// No cash check is made here; callers such as the buy buttons compare first.
	/// </summary>
	public static void buyCar(int carIndex)
	{
		GameManager.PlayersCASH -= GameManager.CarCost[carIndex];
		GameManager.CarLock[carIndex] = "0";
		GameManager.saveProgress();
	}

	/// <summary>
	/// amount is added unchecked, so a negative value takes cash away.
	/// </summary>
	public static void addMoney(int amount)
	{
		GameManager.PlayersCASH += amount;
		GameManager.saveProgress();
	}

	public static void buyLevel(int trackIndex)
	{
		GameManager.PlayersCASH -= GameManager.TrackCost[trackIndex];
		GameManager.TrackLock[trackIndex] = "0";
		GameManager.saveProgress();
	}

	public virtual void Start()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			mobile = false;
		}
		// cashSound is static, so the last GameManager to start is the one that sets it.
		GameManager.cashSound = this.GetComponent(typeof(AudioSource)) as AudioSource;
		this.LoadData();
	}

	/// <summary>
	/// These three keys match the ones LoadData reads.
	/// </summary>
	public static void saveProgress()
	{
		ES2.Save((System.Array)GameManager.CarLock, "LocksB");
		ES2.Save(GameManager.PlayersCASH, "CashB");
		ES2.Save((System.Array)GameManager.TrackLock, "TracksB");
	}

	/// <summary>
	/// Static fields survive LoadLevel, so the target name in levelToLoad is still set after the
	/// Loading scene opens.
	/// </summary>
	public virtual void GoToCar()
	{
		GameManager.levelToLoad = "selectCar";
		Application.LoadLevel("Loading");
	}

	public virtual void LoadData()
	{
		// Only LocksB is checked: when it is missing, all three values keep their defaults, and
		// when it is there, TracksB and CashB are read as well, as saveProgress writes all three
		// together.
		if (!ES2.Exists("LocksB"))
		{
			return;
		}
		GameManager.CarLock = ES2.LoadArray<string>("LocksB");
		GameManager.TrackLock = ES2.LoadArray<string>("TracksB");
		GameManager.PlayersCASH = ES2.Load<int>("CashB");
	}

	public virtual void Main()
	{
	}
}
