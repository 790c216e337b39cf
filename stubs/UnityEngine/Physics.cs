// Stand-in for UnityEngine's physics types (engine replacement; Unity is not available here). Plain:
// colliders are axis-aligned boxes (centre = position, size = lossy scale); raycasts and trigger
// Enter/Stay/Exit use them. Wheels, bodies and collisions only keep what the scripts or the host set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The first Rigidbody on this object or a parent.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent(typeof(Rigidbody)) is Rigidbody rb) return rb;
                return null;
            }
        }

        /// <summary>
        /// The box ignores the object's rotation and stays axis-aligned, and its size comes only
        /// from the scale, whereas Unity colliders have their own shape and turn with the
        /// transform.
        /// </summary>
        internal void Box(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position, s = transform.lossyScale;
            var half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2f;
            min = c - half;
            max = c + half;
        }
    }

    public struct WheelFrictionCurve
    {
        public float stiffness { get; set; }
    }

    public struct WheelHit
    {
        public Vector3 point { get; set; }
        public float forwardSlip { get; set; }
        public float sidewaysSlip { get; set; }
    }

    // rpm, isGrounded and groundHit are set by the host; it is not part of raycasts or triggers.
    public class WheelCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float suspensionDistance { get; set; } = 0.3f;
        public float rpm { get; set; }
        public bool isGrounded { get; set; }
        public WheelHit groundHit { get; set; }
        public float steerAngle { get; set; }
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public WheelFrictionCurve forwardFriction { get; set; } = new WheelFrictionCurve { stiffness = 1f };
        public WheelFrictionCurve sidewaysFriction { get; set; } = new WheelFrictionCurve { stiffness = 1f };

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = isGrounded ? groundHit : default(WheelHit);
            return isGrounded;
        }
    }

    // Does not move anything; forces added are recorded in addedForces.
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        [NonSerialized] public readonly List<(Vector3 force, Vector3 position)> addedForces = new List<(Vector3, Vector3)>();

        public void AddForceAtPosition(Vector3 force, Vector3 position) => addedForces.Add((force, position));
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public static class Physics
    {
        static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in World.objects)
                if (!go.destroyed && !go.held && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider col && !(c is WheelCollider) && col.enabled) list.Add(col);
            return list;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, distance);

        // The nearest box the ray enters within distance; boxes holding the origin are not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude == 0f) return false;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                c.Box(out Vector3 min, out Vector3 max);
                if (!Slab(origin, d, min, max, out float t, out Vector3 n) || t > distance) continue;
                distance = t;
                found = true;
                hitInfo = new RaycastHit { collider = c, point = origin + d * t, normal = n };
            }
            return found;
        }

        static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tEnter, out Vector3 normal)
        {
            tEnter = float.NegativeInfinity;
            normal = Vector3.zero;
            float tExit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = At(o, i), di = At(d, i), lo = At(min, i), hi = At(max, i);
                if (Math.Abs(di) < 1e-9f)
                {
                    if (oi < lo || oi > hi) return false;
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tEnter)
                {
                    tEnter = t1;
                    float s = di > 0f ? -1f : 1f;
                    normal = new Vector3(i == 0 ? s : 0f, i == 1 ? s : 0f, i == 2 ? s : 0f);
                }
                tExit = Math.Min(tExit, t2);
                if (tEnter > tExit) return false;
            }
            return tEnter >= 0f;
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.Box(out Vector3 amin, out Vector3 amax);
            b.Box(out Vector3 bmin, out Vector3 bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y
                && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        // One fixed step: OnTriggerEnter/Stay/Exit for pairs where one collider is a trigger.
        internal static void Step()
        {
            List<Collider> all = Colliders();
            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
                    Rigidbody ra = a.attachedRigidbody;
                    if (ra == null ? b.attachedRigidbody == null : ra == b.attachedRigidbody) continue; // needs one body, not the same one
                    if (Overlap(a, b)) now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            List<(Collider, Collider)> before = touching;
            touching = now;
            // A pair is also dropped when one collider is disabled, destroyed or on a deactivated
            // object, because Colliders() leaves it out. The other collider then gets
            // OnTriggerExit here, while Unity sends no exit message in that case.
            foreach ((Collider a, Collider b) in before)
                if (!now.Contains((a, b))) { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
            foreach ((Collider a, Collider b) in now)
            {
                string msg = before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(a, msg, b);
                Send(b, msg, a);
            }
        }

        // To the collider's object and to its Rigidbody's object; the argument is the other collider.
        static void Send(Collider self, string msg, Collider other)
        {
            if (self.destroyed) return;
            World.Notify(self.gameObject, msg, other, true, false);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) World.Notify(rb.gameObject, msg, other, true, false);
        }

        internal static void Reset() => touching = new List<(Collider, Collider)>();
    }
}
