/*
 * Drives a wheel-collider car from touch buttons, tilt or keyboard axes, and runs its skid, gear,
 * sound and pickup effects. FixedUpdate turns input into a steering angle, motor and brake torque
 * and per-wheel friction, then picks the gear from the average drive-wheel rpm. Update places the
 * wheel models, detects skids and writes the shared slip field, which the next FixedUpdate feeds
 * into friction stiffness. Awake finds the scene controls and effects by name, and Start reads the
 * control mode and counts the drive wheels before FixedUpdate relies on them.
 */
using System;   
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class carMotor : MonoBehaviour
{
	private Transform tr;
	// wheel collider
	public Wheels[] wheels;
	public float maxWheelAngle;
	private float currentWheelAngle;

	/// <summary>
	/// SmoothDamp's velocity state, kept between physics steps so the steering keeps moving
	/// smoothly from one step to the next.
	/// </summary>
	private float steerVelocity;
	public float power;
	private float enginePower;
	public float maxPower;
	public float minPower;
	public float breakPower;
	public float decalY;
	public float decalZ;
	private float currentRPM;
	/// <summary>
	/// Gear ratios indexed by currentGear; they scale both motor torque and averaged rpm, and the
	/// shift checks keep the index inside the array.
	/// </summary>
	public float[] gears;
	private int currentGear;
	private int driveWheels;
	private Skidmarks skid;
	/// <summary>
	/// Skid amount written in Update and used in FixedUpdate, where friction stiffness is scaled by
	/// (1 - slip).
	/// </summary>
	private float slip;
	
	private bool oneWheelIsSkinding;


	private float score;

	private bool isSkidding;
	private GUIText SpeedGUI;
	public int SpeedINT;
	private int KMHSpeed;

	public GUITexture skidIndicator;

	public TextMesh ScoreGui;

	public LevelManager levelmanager;
	public RightBT rightvalue;
	public LeftBT leftvalue;
	public AccelBt accelvalue;
	public BrakeBt brakevalue;
	public GameObject FeuxArtifice;
	public GameObject FeuxGauche;
	public GameObject FeuxDroite;
	public GameObject FeuxAvant;
	public GameObject FeuxAR;

	public GameObject explosionSound;

	public float gas;
	public float side;
	public bool forMobile;

	public AudioSource EngineIdle;
	public AudioSource EngineSound;
	public AudioSource contactAudio;
	public AudioSource gearAudio;

	public AudioSource[] audioSkid;

	public bool airTime;

	public int airBonus;
	public GUIText AirTimeText;
	public float stafFactMod;
	public float slipMod;

	public ParticleSystem plus100BillBoard;
	
	private string cType;
	
	private int realscore;

	public virtual void Awake()
	{
		// Each object is looked up by its scene name, so every named object must exist and carry
		// the component the cast expects.
		ScoreGui = ((TextMesh)(GameObject.Find("MoneyTXT").GetComponent(typeof(TextMesh))));
		levelmanager = ((LevelManager)(GameObject.Find("LevelManager").GetComponent(typeof(LevelManager))));
		rightvalue = ((RightBT)(GameObject.Find("RightBt").GetComponent(typeof(RightBT))));
		leftvalue = ((LeftBT)(GameObject.Find("LeftBT").GetComponent(typeof(LeftBT))));
		accelvalue = ((AccelBt)(GameObject.Find("AccelBt").GetComponent(typeof(AccelBt))));
		brakevalue = ((BrakeBt)(GameObject.Find("BrakeBt").GetComponent(typeof(BrakeBt))));
		FeuxArtifice = GameObject.Find("FeuxArtifice");
		FeuxGauche = GameObject.Find("FeuxGauche");
		FeuxDroite = GameObject.Find("FeuxDroit");
		FeuxAvant = GameObject.Find("FeuxAvant");
		FeuxAR = GameObject.Find("FeuxAR");
		explosionSound = GameObject.Find("ExplosionSound");
		for (int i = 0; i < audioSkid.Length; i++)
		{
			audioSkid[i].volume = 1f;
		}
	}

	public carMotor()
	{
		maxWheelAngle = 30f;
		power = 600f;
		maxPower = 1000f;
		minPower = 600f;
		breakPower = 1000f;
		decalY = -0.4f;
		decalZ = 0.2f;
		slip = 1f;
		stafFactMod = 0.025f;
		slipMod = 0.93f;
	}

	public virtual void Start()
	{
		// Read once here, so later changes to GameManager values do not switch this car's input
		// mode.
		forMobile = GameManager.mobile;
		skid = ((Skidmarks)(UnityEngine.Object.FindObjectOfType(typeof(Skidmarks))));
		tr = transform;

		// Oaded de la posicion del centro de gravedad
		int n;
		Vector3 centerOfMass;

		// centerOfMass is a struct property, so it is copied, edited and written back; y and z are
		// set to decalY and decalZ, not offset by them.
		centerOfMass = rigidbody.centerOfMass;
		centerOfMass.y = decalY;
		rigidbody.centerOfMass = centerOfMass;

		centerOfMass = rigidbody.centerOfMass;
		centerOfMass.z = decalZ;
		rigidbody.centerOfMass = centerOfMass;

		// Drive wheels are counted so FixedUpdate can average their rpm.
		for (n = 0; n < wheels.Length; n++)
		{
			if (wheels[n].driveWheel)
			{
				driveWheels++;
			}
		}

		cType = GameManager.controlType;

	}


	public virtual void FixedUpdate()
	{
		gas = 0;
		side = 0;
		// Before the level starts both inputs stay zero, so input gives the car no torque.
		if (levelmanager.gameStarted)
			if (forMobile)
			{
				if (accelvalue.accel == 1)
				{
					gas = 1;
				}
				// Brake is checked after accelerate, so pressing both gives gas -1; in the same
				// way, left wins over right.
				if (brakevalue.brake == 1)
				{
					gas = -1;
				}

				if (cType == "touch")
				{
					if (rightvalue.right == 1)
					{
						side = 1;
					}
					if (leftvalue.left == 1)
					{
						side = -1;
					}
				} else
				{
					// In tilt mode, steering follows the device's sideways acceleration.
					side = Input.acceleration.x;
				}
			} else
			{
				gas = Input.GetAxis("Vertical");
				side = Input.GetAxis("Horizontal");
			}
		else
		{
			gas = 0;
			side = 0;
		}

		// Calculo de la velocidad
	    float speed = rigidbody.velocity.magnitude;
		SpeedINT = Mathf.RoundToInt(speed);
			
		if (cType == "touch")
		{
			if (side != 0)
			{
				// The steering target shrinks with speed: with maxWheelAngle 30 and speed 50, it
				// is (30 - 15) * side, and it reaches zero at speed 100.
				currentWheelAngle = Mathf.SmoothDamp(currentWheelAngle, (maxWheelAngle - maxWheelAngle * speed / 100) * side, ref steerVelocity, 0.02f * Time.timeScale);
			} else
			{
				currentWheelAngle = Mathf.SmoothDamp(currentWheelAngle, 0, ref steerVelocity, 0.02f * Time.timeScale);
				// Angles under 3 degrees snap to zero so the wheels end exactly straight.
				if (Mathf.Abs(currentWheelAngle) < 3)
				{
					currentWheelAngle = 0;
				}
			}
		} else
		{
			// Tilt input can go past 1, so the product is clamped to the steering range.
			currentWheelAngle = Mathf.Clamp(side * maxWheelAngle, -maxWheelAngle, maxWheelAngle);
		}

		currentRPM = 0;

		float speedFactor = speed / 100;

		int n;
		float rearSideStiffness;
		WheelFrictionCurve rearSideFriction;
		float rearForwardStiffness;
		WheelFrictionCurve rearForwardFriction;
		float frontSideStiffness;

		WheelFrictionCurve frontSideFriction;
		float frontForwardStiffness;
		WheelFrictionCurve frontForwardFriction;
		float sideStiffness;
		WheelFrictionCurve sideFriction;
		float forwardStiffness;
		WheelFrictionCurve forwardFriction;
		for (n = 0; n < wheels.Length; n++)
		{
			if (wheels[n].driveWheel)
			{
				wheels[n].collider.motorTorque = power * gears[currentGear] * gas;
				currentRPM += wheels[n].collider.rpm;
			}

			if (wheels[n].steerWheel)
			{
				wheels[n].collider.steerAngle = currentWheelAngle;
			}

			// Brakes when gas and wheel spin have opposite signs, such as reverse input while
			// rolling forward. When gas or rpm is zero, the division gives NaN, the comparison is
			// false and brake torque is cleared.
			if (gas / Mathf.Abs(gas) == -wheels[n].collider.rpm / Mathf.Abs(wheels[n].collider.rpm))
			{
				wheels[n].collider.brakeTorque = breakPower;
			} else
			{
				wheels[n].collider.brakeTorque = 0f;
			}

			// Space acts as a handbrake: rear wheels get a fixed 2300 brake torque that replaces
			// the value set above. All wheels also lose side grip faster with speed, with a factor
			// of 0.15 instead of 0.05.
			if (Input.GetKey(KeyCode.Space))
			{
				if (wheels[n].rearWheel)
				{
					wheels[n].collider.brakeTorque = 2300f;
					rearSideStiffness = (stafFactMod - speedFactor * 0.15f) * (1 - slip) * Time.timeScale;
					rearSideFriction = wheels[n].collider.sidewaysFriction;
					
					rearSideFriction.stiffness = rearSideStiffness;
					wheels[n].collider.sidewaysFriction = rearSideFriction;
					rearForwardStiffness = 0.2f * (1 - slip / 2) * Time.timeScale;
					rearForwardFriction = wheels[n].collider.forwardFriction;
					rearForwardFriction.stiffness = rearForwardStiffness;
					wheels[n].collider.forwardFriction = rearForwardFriction;
				} else
				{
					frontSideStiffness = (stafFactMod - speedFactor * 0.15f) * (1 - slip) * Time.timeScale;
					frontSideFriction = wheels[n].collider.sidewaysFriction;
					
					frontSideFriction.stiffness = frontSideStiffness;
					wheels[n].collider.sidewaysFriction = frontSideFriction;
					frontForwardStiffness = 0.73f * (1 - slip / 2) * Time.timeScale;
					frontForwardFriction = wheels[n].collider.forwardFriction;
					frontForwardFriction.stiffness = frontForwardStiffness;
					wheels[n].collider.forwardFriction = frontForwardFriction;
				}
			} else
			{
				// Normal grip at timeScale 1: with speed 20, speedFactor is 0.2, and with slip 0,
				// side stiffness is 0.025 - 0.01 = 0.015 and forward stiffness is 0.93. A slip of
				// 0.2 scales these to 0.012 and 0.837.
				sideStiffness = (stafFactMod - speedFactor * 0.05f) * (1 - slip) * Time.timeScale;
				sideFriction = wheels[n].collider.sidewaysFriction;
				
				sideFriction.stiffness = sideStiffness;
				wheels[n].collider.sidewaysFriction = sideFriction;
				forwardStiffness = slipMod * (1 - slip / 2) * Time.timeScale;
				forwardFriction = wheels[n].collider.forwardFriction;
				forwardFriction.stiffness = forwardStiffness;
				wheels[n].collider.forwardFriction = forwardFriction;
			}
		}

		// Turns the summed drive-wheel rpm into an average.
		currentRPM /= driveWheels;

		// For example, an average rpm of 500 in a gear of ratio 2.5 gives 1250, above maxPower
		// 1000, so the next check shifts up.
		enginePower = Mathf.Abs(currentRPM * gears[currentGear]);

		// Engine pitch rises with rpm: 1000 rpm plays at pitch 1 at normal time scale.
		EngineSound.pitch = (Mathf.Abs(currentRPM / 1000) * Time.timeScale);

		if (!(enginePower <= maxPower) && currentGear < gears.Length - 1)
		{
			currentGear++;

			if (!gearAudio.isPlaying)
			{
				gearAudio.Play();
			}
		}

		// With maxPower above minPower, a step that shifted up cannot also shift down, because
		// enginePower is not recomputed between the checks.
		if (!(enginePower >= minPower) && currentGear > 0)
		{
			if (!gearAudio.isPlaying)
			{
				gearAudio.Play();
			}

			currentGear--;
		}
	}

	public virtual void Update()
	{
		// tire anims
		for (int i = 0; i < wheels.Length; i++)
		{
			RaycastHit groundHit;
			Transform wheelModel = wheels[i].wheelPref;
			Vector3 wheelCenter = wheels[i].collider.transform.TransformPoint(wheels[i].collider.center);
			// The ray reaches suspension travel plus wheel radius; on a hit, the model sits one
			// radius above the ground, otherwise it hangs at full suspension droop.
			if (Physics.Raycast(wheelCenter, -wheels[i].collider.transform.up, out groundHit, wheels[i].collider.suspensionDistance + wheels[i].collider.radius))
			{
				wheelModel.position = groundHit.point + wheels[i].collider.transform.up * wheels[i].collider.radius;
			} else
			{
				wheelModel.position = wheelCenter - wheels[i].collider.transform.up * wheels[i].collider.suspensionDistance;
			}

			wheelModel.rotation = wheels[i].collider.transform.rotation * Quaternion.Euler(wheels[i].rotationValue, wheels[i].collider.steerAngle, 0f);
			// rpm times 6 is degrees per second (360 degrees per turn over 60 seconds), so
			// rotationValue accumulates the spin angle shown on the model.
			wheels[i].rotationValue = wheels[i].rotationValue + wheels[i].collider.rpm * 6 * Time.deltaTime;

			// Skid
			WheelHit hit;
			wheels[i].collider.GetGroundHit(out hit);
			wheels[i].isGrounded = wheels[i].collider.GetGroundHit(out hit);
			// A grounded wheel skids when sideways slip passes 8 or forward slip passes 0.3, both
			// scaled by timeScale, and only when a Skidmarks object was found in Start.
			if ((!(Mathf.Abs(hit.sidewaysSlip) <= 8f * Time.timeScale) && skid != null && wheels[i].collider.isGrounded)
				|| (!(Mathf.Abs(hit.forwardSlip) <= 0.3f * Time.timeScale) && skid != null && wheels[i].collider.isGrounded))
			{
				// Every wheel writes slip, so after the loop it holds the last wheel's value; a
				// sideways slip of 14 gives 0.2.
				slip = Mathf.Abs(hit.sidewaysSlip) / 70;

				if (SpeedINT > 20)
				{
					// Adds 2 drift points per frame for each skidding wheel above speed 20, so the
					// total grows with frame rate.
					levelmanager.driftPoints = levelmanager.driftPoints + 2;

					if (!audioSkid[i].isPlaying)
					{
						audioSkid[i].Play();
					}
				}
				wheels[i].isSkiding = true;
			} else
			{
				wheels[i].isSkiding = false;
				wheels[i].lastSkidmark = -1;
				slip = 0;
				audioSkid[i].Pause();
			}
		}

		isSkidding = false;
		// The loop stops at the first skidding wheel, so isSkidding is true only if that wheel is
		// found while speed is above 20.
		for (int i = 0; i < wheels.Length; i++)
		{
			if (wheels[i].isSkiding)
			{
				if (SpeedINT > 20)
				{
					isSkidding = true;
				}
				break;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// An arch pickup moves the firework and the explosion sound to the arch, replays the
		// effects, removes the arch and counts it in the level manager.
		if (other.gameObject.tag == "Arche")
		{
			FeuxArtifice.transform.position = other.gameObject.transform.position;

			// Clearing before Play makes each burst start from empty, even if the previous one is
			// still running.
			FeuxAvant.particleSystem.Clear();
			FeuxAR.particleSystem.Clear();
			FeuxDroite.particleSystem.Clear();
			FeuxGauche.particleSystem.Clear();
			
			FeuxDroite.particleSystem.Play();
			FeuxGauche.particleSystem.Play();
			FeuxAvant.particleSystem.Play();
			FeuxAR.particleSystem.Play();

			explosionSound.transform.position = other.gameObject.transform.position;
			((AudioSource)(explosionSound.GetComponent(typeof(AudioSource)))).Play();

			// Destroy the Ark
			Destroy(other.gameObject);

			plus100BillBoard.Emit(1);
			levelmanager.ArkCollected = levelmanager.ArkCollected + 1;
		}
	}

	public virtual void OnCollisionEnter(Collision coll)
	{
		// A hit during a playing contact sound does not restart it.
		if (!contactAudio.isPlaying)
		{
			contactAudio.Play();
		}
	}

	public virtual void Main()
	{
	}
}
