// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): only the members that src/, stubs/Plugins and host/ call. No rendering, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Alive => !destroyed;

        // A destroyed object compares equal to null and converts to false; its fields stay readable.
        public static implicit operator bool(Object o) => !(o is null) && o.Alive;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>
        /// Only a GameObject original works: a component passed here becomes null before Clone,
        /// where Unity would clone its object and return the copied component. Fields of the copies
        /// still point at the original's objects, where Unity remaps references inside the cloned
        /// hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var go = Engine.Clone(original as GameObject, null);
            go.name += "(Clone)";
            go.transform.position = position;
            go.transform.rotation = rotation;
            Engine.Wake(go, false);
            return go as T;
        }

        public static void Destroy(Object o) => Engine.doomed.Add(o);

        public static void DontDestroyOnLoad(Object o) =>
            ((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject.kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool self = true, kept;
        internal List<Component> comps = new List<Component>();
        public Transform transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.all.Add(this);
            Add(new Transform());
            foreach (var t in components) Add((Component)Activator.CreateInstance(t));
        }

        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends nothing, unlike Unity, which sends OnDisable to the object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (!was && activeInHierarchy) Engine.Wake(this, false);
        }

        // A RectTransform added to an object takes the place of its Transform.
        Component Add(Component c)
        {
            c.gameObject = this;
            if (c is Transform t) { comps.Remove(transform); transform = t; }
            comps.Add(c);
            if (!Engine.building && activeInHierarchy) { c.awoken = true; Engine.Send(c, "Awake"); Engine.Send(c, "OnEnable"); }
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        /// <summary>
        /// The name is matched whole, with no path lookup through slash-separated names as in
        /// Unity.
        /// </summary>
        public static GameObject Find(string name) => Engine.all.Find(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => Received(Engine.SendAll(this, method, value), method, options);

        public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool got = false;
            for (var t = transform; !(t is null); t = t.parent) got |= Engine.SendAll(t.gameObject, method, value);
            Received(got, method, options);
        }

        static void Received(bool got, string method, SendMessageOptions options)
        {
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;
        internal override bool Alive => !destroyed && gameObject.Alive;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessageUpwards(string method, object value, SendMessageOptions options) => gameObject.SendMessageUpwards(method, value, options);
        public void SendMessageUpwards(string method, SendMessageOptions options) => gameObject.SendMessageUpwards(method, null, options);
    }

    public class Transform : Component
    {
        Transform up;
        internal List<Transform> kids = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => up;
            set { up?.kids.Remove(this); up = value; value?.kids.Add(this); }
        }
        public Transform root => up is null ? this : up.root;
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        // Direct children only, inactive ones too.
        public Transform Find(string n) => kids.Find(k => k.gameObject.name == n);
        public void Rotate(Vector3 eulers) => rotation.eulerAngles += eulers;
        internal void Detach() { up = null; kids = new List<Transform>(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            Engine.routines.Add(c);
            Engine.Step(c);
            return c;
        }

        public Coroutine StartCoroutine(string method, object value = null) =>
            StartCoroutine((IEnumerator)Engine.Call(this, method, value, out _));

        public void StopCoroutine(Coroutine routine) => routine.done = true;

        public void StopAllCoroutines() => Engine.routines.ForEach(c => c.done |= ReferenceEquals(c.owner, this));

        /// <summary>
        /// Invoke runs as a coroutine here, so StopAllCoroutines cancels it too, unlike Unity,
        /// where only CancelInvoke does.
        /// </summary>
        public void Invoke(string method, float time) => StartCoroutine(Later(method, time));

        IEnumerator Later(string method, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, method);
        }
    }
}
