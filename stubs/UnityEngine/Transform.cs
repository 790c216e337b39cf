// Stand-in for UnityEngine's Transform (engine replacement; Unity is not available here).
// Keeps local position/rotation/scale under a parent; world values are derived from them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;
        [NonSerialized] Transform p;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }

        public Vector3 position
        {
            get => p is null ? lp : p.TransformPoint(lp);
            set => lp = p is null ? value : p.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => p is null ? lr : p.rotation * lr;
            set => lr = p is null ? value : Quaternion.Inverse(p.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Scales are multiplied axis by axis and rotation is ignored. Under a rotated parent with
        /// uneven scale, this gives other numbers than Unity's lossyScale, which approximates the
        /// skewed world scale.
        /// </summary>
        public Vector3 lossyScale => p is null ? ls : Vector3.Scale(p.lossyScale, ls);

        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        // Setting the parent keeps the world position, rotation and scale.
        public Transform parent
        {
            get => p;
            set
            {
                if (ReferenceEquals(value, p)) return;
                Vector3 wp = position, ws = lossyScale;
                Quaternion wr = rotation;
                SetParentRaw(value);
                position = wp;
                rotation = wr;
                ls = p is null ? ws : Div(ws, p.lossyScale);
                World.SyncTree(go);
            }
        }

        internal void SetParentRaw(Transform np)
        {
            if (!(p is null)) p.children.Remove(this);
            p = np;
            if (!(np is null)) np.children.Add(this);
        }

        public Transform root => p is null ? this : p.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // A child by name, or a "a/b" path of names.
        public Transform Find(string name)
        {
            Transform cur = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in cur.children)
                    if (c.go.name == part) { next = c; break; }
                if (next is null) return null;
                cur = next;
            }
            return cur;
        }

        // Degrees, about the local axes.
        public void Rotate(Vector3 eulerAngles) => lr = lr * Quaternion.Euler(eulerAngles);

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 w = lp + lr * Vector3.Scale(ls, position);
            return p is null ? w : p.TransformPoint(w);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 l = p is null ? position : p.InverseTransformPoint(position);
            return Div(Quaternion.Inverse(lr) * (l - lp), ls);
        }

        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));
        static float D(float a, float b) => b == 0f ? 0f : a / b;
    }
}
