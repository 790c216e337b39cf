/*
 * Keeps an NPC car's wheel meshes in step with its WheelColliders and lays skid marks. Start moves
 * the rigidbody's centre of mass and counts the drive wheels. Each Update casts a ray down from
 * every wheel collider's centre and places the mesh on the ground, or at full suspension drop when
 * nothing is hit. It then spins the mesh by the collider's rpm and adds a skid mark while the
 * ground hit slips past a threshold.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class WheelsNPC {
    public WheelCollider collider;
    public Transform wheelPref;
    public bool driveWheel;
    public bool steerWheel;
    public bool rearWheel;
    /// <summary>
    /// Holds the value AddSkidMark last returned for this wheel, which is passed back on the next
    /// call; -1 while no skid is running.
    /// </summary>
    public int lastSkidmark = -1;
    public float rotationValue;
}

[System.Serializable]
public class NPCcar : MonoBehaviour {
    Transform tr;
    public WheelsNPC[] wheels;
    public float maxWheelAngle = 25;
    float currentWheelAngle;
    float velocity;
    public float power = 600;
    float enginePower;
    public float maxPower = 1000;
    public float minPower = 600;
    public float breakPower = 1000;
    float currentRPM;
    public float[] gears;
    int currentGear;
    int driveWheels;
    Skidmarks skid;
    float slip = 1;

    public virtual void Start () {
        skid = FindObjectOfType(typeof(Skidmarks)) as Skidmarks;
        tr = transform;
        // Sets y to -0.8 and then z to 0.2, as two separate read-modify-writes of centerOfMass.
        Vector3 centerOfMass = rigidbody.centerOfMass;
        centerOfMass.y = -0.8f;
        rigidbody.centerOfMass = centerOfMass;
        centerOfMass = rigidbody.centerOfMass;
        centerOfMass.z = 0.2f;
        rigidbody.centerOfMass = centerOfMass;
        for (var i = 0; i < wheels.Length; i++)
            if (wheels[i].driveWheel) driveWheels++;
    }

    public virtual void FixedUpdate () {


    }

    public virtual void Update () {
        for (var i = 0; i < wheels.Length; i++) {
            RaycastHit hit;
            var wheelTr = wheels[i].wheelPref;
            var wheelpos = wheels[i].collider.transform.TransformPoint(wheels[i].collider.center);

            // The ray reaches as far as a fully extended wheel, suspensionDistance plus radius; on
            // a hit, the mesh centre is placed one radius above the hit point.
            if (Physics.Raycast(wheelpos, -wheels[i].collider.transform.up, out hit, wheels[i].collider.suspensionDistance + wheels[i].collider.radius)) {
                wheelTr.position = hit.point + wheels[i].collider.transform.up * wheels[i].collider.radius;
            } else {
                wheelTr.position = wheelpos - wheels[i].collider.transform.up * wheels[i].collider.suspensionDistance;
            }
            wheelTr.rotation = wheels[i].collider.transform.rotation * Quaternion.Euler(wheels[i].rotationValue, wheels[i].collider.steerAngle, 0);
            // rpm times 6 turns revolutions per minute into degrees per second (360 / 60);
            // multiplying by deltaTime gives this frame's spin.
            wheels[i].rotationValue += wheels[i].collider.rpm * 6 * Time.deltaTime;

            WheelHit wheelhit;
            wheels[i].collider.GetGroundHit(out wheelhit);

            // The thresholds scale with timeScale, so at 0.5 the sideways limit drops from 8 to 4.
            // Forward slip above 0.3 also counts.
            if ((Mathf.Abs(wheelhit.sidewaysSlip) > 8f * Time.timeScale && skid != null && wheels[i].collider.isGrounded)
                || (Mathf.Abs(wheelhit.forwardSlip) > 0.3f * Time.timeScale && skid != null && wheels[i].collider.isGrounded))
            {
                // The mark is placed at the raycast's hit point and normal, not at the WheelHit's.
                wheels[i].lastSkidmark = skid.AddSkidMark(hit.point, hit.normal, 1f, wheels[i].lastSkidmark);
                slip = Mathf.Abs(wheelhit.sidewaysSlip) / 70;
            }
            else {
                wheels[i].lastSkidmark = -1;
                slip = 0;
            }
        }
    }
}
