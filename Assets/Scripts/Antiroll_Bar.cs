/*
 * Each physics step, applies an anti-roll force to the rigidbody from two wheel colliders, pushing
 * the two sides in proportion to their difference in suspension travel.
 */
using System;
using UnityEngine;

[Serializable]
public class Antiroll_Bar : MonoBehaviour
{
    public WheelCollider WheelL;
    public WheelCollider WheelR;
    public float AntiRoll;
    public Antiroll_Bar() => this.AntiRoll = 5000f;
    public virtual void Update()
    {
    }
    public virtual void FixedUpdate()
    {
        WheelHit hit;
        // Travel is the fraction of suspension extension, from 0 when compressed to 1 when
        // extended; a wheel off the ground counts as fully extended.
        float travelL = 1;
        float travelR = 1;
        bool groundedL = this.WheelL.GetGroundHit(out hit);
        if (groundedL)
            travelL = (-this.WheelL.transform.InverseTransformPoint(hit.point).y - this.WheelL.radius) / this.WheelL.suspensionDistance;
        bool groundedR = this.WheelR.GetGroundHit(out hit);
        if (groundedR)
            travelR = (-this.WheelR.transform.InverseTransformPoint(hit.point).y - this.WheelR.radius) / this.WheelR.suspensionDistance;
        // Example: travelL 0.3, travelR 0.7 and AntiRoll 5000 give -2000, so the left wheel gets
        // 2000 up and the right gets 2000 down.
        float antiRollForce = (travelL - travelR) * this.AntiRoll;
        if (groundedL)
            this.rigidbody.AddForceAtPosition(this.WheelL.transform.up * -antiRollForce, this.WheelL.transform.position);
        if (groundedR)
            this.rigidbody.AddForceAtPosition(this.WheelR.transform.up * antiRollForce, this.WheelR.transform.position);
    }
    public virtual void Main()
    {
    }
}
