/*
 * Keeps the camera trailing a target. Start picks the target by scene object name and reads the
 * camera's starting angles. LateUpdate eases the camera's yaw and height toward the target's,
 * places it `distance` behind the target along that yaw, and aims it at the target.
 */
using UnityEngine;

[System.Serializable]
public class cameraController : MonoBehaviour {
    public Transform target;
    private bool orbit;
    public bool StuntCam;
    public float distance = 10.0f;
    private float maxDistance;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public int yMinLimit = -20;
    public int yMaxLimit = 80;
    private float x = 0.0f;
    private float y = 0.0f;
	// Use this for initialization
	void Start () 
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        maxDistance = distance;
        // The named object must exist in the scene, or reading .transform on the null result
        // throws. With StuntCam set, the camera component also starts disabled.
        if (!StuntCam)
            target = GameObject.Find("Car").transform;
        else
        {
            target = GameObject.Find("StuntCamTarget").transform;
            camera.enabled = false;
        }
	}
	// Update is called once per frame
	void LateUpdate () 
    {
        
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        // Damping times deltaTime is the share of the remaining gap closed this frame:
        // rotationDamping 3 at 0.02 s per frame closes 6%. LerpAngle turns the short way across
        // 0/360.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        // Only yaw goes into the offset, so the step back is horizontal. The smoothed height then
        // replaces y, and LookAt runs last so it aims from the final position.
        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;
        transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
        transform.LookAt(target);
	}

    static public float ClampAngle(float angle,float min,float max)
    {
        // Wraps by a single 360 before clamping: -370 becomes -10 and stays inside -20..80, while
        // 800 becomes 440 and clamps to 80.
        if (angle<-360)
            angle+=360;
        if (angle>360)
            angle-=360;
        return Mathf.Clamp (angle,min,max);
    }

    public void Main ()
    {
    }
}
