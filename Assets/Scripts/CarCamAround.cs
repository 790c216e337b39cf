/*
 * Orbits the camera around target in LateUpdate, after the target has moved. The yaw advances with
 * time, the height eases toward 1.25, and the camera glides toward a point five units from the
 * target while facing the target's ground position.
 */
using System;
using UnityEngine;

[Serializable]
public class CarCamAround : MonoBehaviour
{
    public Transform target;
    private float distance;
    private float heightDamping;
    private float rotationDamping;
    private Vector3 lastPos;
    private Vector3 currentVelocity;
    private float wantedRotationAngle;
    public float rot;
    public CarCamAround()
    {
        this.distance = 5f;
        this.heightDamping = 2f;
        this.rotationDamping = 3f;
        this.lastPos = Vector3.zero;
        this.currentVelocity = Vector3.zero;
    }
    public virtual void LateUpdate()
    {
        if(!this.target)
            return;

        Vector3 wantedPosition;
        Vector3 worldVelocity = (this.target.position - this.lastPos) / Time.deltaTime;
        worldVelocity.y = 0f;
        this.lastPos = this.target.position;
        this.rot += Time.deltaTime;
        // The yaw starts at -45 and turns 30 degrees per second; after 1.5 seconds it is -90,
        // which puts the wanted position 5 units along +x from the target.
        this.wantedRotationAngle = -45 - this.rot * 30;
        float wantedHeight = 1.25f;
        float wantedRotationAngleNew = this.transform.eulerAngles.y;
        float currentHeight = this.transform.position.y;
        wantedRotationAngleNew = this.wantedRotationAngle;
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, this.heightDamping * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0f, wantedRotationAngleNew, 0f);
        wantedPosition = this.target.position;
        wantedPosition -= currentRotation * Vector3.forward * this.distance;
        wantedPosition.y = currentHeight;
        // Each frame closes 10 times deltaTime of the remaining gap, about a sixth at 60 frames
        // per second, which smooths the orbit.
        this.transform.position = Vector3.Lerp(this.transform.position, wantedPosition, Time.deltaTime * 10);
        Vector3 _pointTotarget = this.target.position;
        _pointTotarget.y = 0f;
        this.transform.LookAt(_pointTotarget);
    }
    public virtual void Main()
    {
    }
}
