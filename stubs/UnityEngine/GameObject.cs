// Stand-in for UnityEngine's GameObject, Component, Behaviour and MonoBehaviour
// (engine replacement; Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;   // activeSelf
        internal bool keep;            // DontDestroyOnLoad
        internal bool inScene;         // false for prefab templates
        internal bool held;            // created inside a scene builder: wakes when it ends
        readonly Transform t;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            inScene = World.prefabDepth == 0;
            t = new Transform();
            t.go = this;
            this.components.Add(t);
            World.Created(this);
            foreach (Type type in components) AddComponent(type);
        }

        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (t.parent is null || t.parent.go.activeInHierarchy);
        public GameObject gameObject => this;
        public Transform transform => t;
        public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
        public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
        public Camera camera => (Camera)GetComponent(typeof(Camera));
        public GUITexture guiTexture => (GUITexture)GetComponent(typeof(GUITexture));
        public ParticleSystem particleSystem => (ParticleSystem)GetComponent(typeof(ParticleSystem));

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            World.SyncTree(this);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        // Required components come first; a script wakes at once when the object is active.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = Attach(componentType);
            if (c is MonoBehaviour mb) World.Sync(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName) => World.SendMessage(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => World.SendMessage(this, methodName, value, true);

        // Scene objects that are active in the hierarchy, by name.
        public static GameObject Find(string name)
        {
            // Matches whole names only, so a path with slashes finds nothing here, while Unity's
            // Find follows hierarchy paths.
            foreach (GameObject go in World.objects)
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in World.objects)
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public Renderer renderer => go.renderer;
        public Rigidbody rigidbody => go.rigidbody;
        public Camera camera => go.camera;
        public GUITexture guiTexture => go.guiTexture;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }

        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour mb) World.Sync(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // awoken: Awake ran; live: OnEnable ran (enabled and active); started: Start ran.
        [NonSerialized] internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => World.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => World.StartByName(this, methodName, null, false);
        public Coroutine StartCoroutine(string methodName, object value) => World.StartByName(this, methodName, value, true);

        public void Invoke(string methodName, float time) => World.AddInvoke(this, methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => World.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => World.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => World.CancelInvoke(this, methodName);
    }
}
