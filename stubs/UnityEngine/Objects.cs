// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with the lifecycle messages the frame loop (Frame.cs) sends. It does no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum Space { World, Self }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public partial class Object
    {
        static int sNextId = 1;
        [NonSerialized] internal int mId = sNextId++;
        [NonSerialized] internal bool mDestroyed;
        [NonSerialized] string mName = "";
        public virtual string name { get => mName; set => mName = value; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => mId;
        public override string ToString() => name;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.mDestroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && mDestroyed);
        public override int GetHashCode() => mId;

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldStays) where T : Object => (T)Clone(original, parent, worldStays, null);
        public static T Instantiate<T>(T original, Vector3 pos, Quaternion rot) where T : Object => (T)Clone(original, null, false, (pos, rot));
        public static T Instantiate<T>(T original, Vector3 pos, Quaternion rot, Transform parent) where T : Object => (T)Clone(original, parent, false, (pos, rot));
        public static Object Instantiate(Object original) => Clone(original, null, false, null);
        public static Object Instantiate(Object original, Vector3 pos, Quaternion rot) => Clone(original, null, false, (pos, rot));
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null);

        static Object Clone(Object original, Transform parent, bool worldStays, (Vector3, Quaternion)? at)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is GameObject g ? g : (original as Component)?.gameObject;
            // Anything that is neither a GameObject nor a Component comes back as the same object
            // here, not cloned, unlike Unity, which makes a copy of any Object, such as a
            // ScriptableObject.
            if (src == null) return original;
            var map = new Dictionary<Object, Object>();
            Frame.sSuspend++;
            GameObject copy;
            try
            {
                copy = CopyTree(src, map);
                copy.transform.mLocalPos = src.transform.position;
                copy.transform.mLocalRot = src.transform.rotation;
                foreach (var pair in map) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
                copy.name = src.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, worldStays);
                if (at.HasValue) { copy.transform.position = at.Value.Item1; copy.transform.rotation = at.Value.Item2; }
            }
            finally { Frame.sSuspend--; }
            Frame.ActivateTree(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            map[src] = go;
            go.tag = src.tag;
            go.layer = src.layer;
            go.mActiveSelf = src.mActiveSelf;
            var st = src.transform;
            go.transform.mLocalPos = st.mLocalPos; go.transform.mLocalRot = st.mLocalRot; go.transform.mLocalScale = st.mLocalScale;
            foreach (var c in src.mComponents)
            {
                Component nc;
                if (c is Transform) { nc = go.transform; if (c is RectTransform) nc = go.UseRectTransform(); }
                else nc = go.AddComponent(c.GetType());
                map[c] = nc;
            }
            foreach (var child in src.transform.mChildren)
            {
                var cg = CopyTree(child.gameObject, map);
                cg.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] SerializedFields(Type t)
        {
            if (sFields.TryGetValue(t, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var ty = t; ty != null && ty != typeof(Object); ty = ty.BaseType)
                foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    bool stub = f.DeclaringType.Assembly == typeof(Object).Assembly;
                    if (f.IsPublic || stub || f.GetCustomAttribute<SerializeField>() != null) list.Add(f);
                }
            return sFields[t] = list.ToArray();
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
            {
                if (f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Transform)) continue;
                if (CopyValue(f.GetValue(from), f.FieldType, map, out var v)) f.SetValue(to, v);
            }
        }

        static bool CopyValue(object v, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = v;
            if (v == null || type.IsPrimitive || type.IsEnum || v is string) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            if (v is Array arr)
            {
                var et = type.GetElementType() ?? typeof(object);
                var na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++) { CopyValue(arr.GetValue(i), et, map, out var e); na.SetValue(e, i); }
                result = na; return true;
            }
            if (v is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = type.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var item in list) { CopyValue(item, et, map, out var e); nl.Add(e); }
                result = nl; return true;
            }
            // Any struct value is copied as it stands here, whereas Unity's serializer copies only
            // fields of built-in or [Serializable] struct types, so other struct fields keep their
            // default in a Unity clone.
            if (type.IsValueType) return true;
            if (type.GetCustomAttribute<SerializableAttribute>() != null && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var n = Activator.CreateInstance(type);
                CopyFields(v, n, map);
                result = n; return true;
            }
            return false;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) { if (obj != null) Frame.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (obj != null) Frame.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj is GameObject g ? g : (obj as Component)?.gameObject;
            // Called on a child, this marks its whole root hierarchy as kept; Unity honours
            // DontDestroyOnLoad only for root objects or components on them and gives a warning
            // otherwise.
            if (go != null) go.transform.root.gameObject.mDontDestroy = true;
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var r = new List<T>();
            foreach (var go in Frame.sObjects.ToArray())
            {
                if (go.mDestroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (go is T t) r.Add(t);
                foreach (var c in go.mComponents) if (c is T tc) r.Add(tc);
            }
            return r.ToArray();
        }
    }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mIsAsset;
        internal bool mDontDestroy;
        Transform mTransform;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            mIsAsset = Frame.sBuildingAsset > 0;
            mTransform = new Transform();
            mTransform.mGo = this;
            mComponents.Add(mTransform);
            if (!mIsAsset) Frame.sObjects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => mTransform;
        public GameObject gameObject => this;
        public bool activeSelf => mActiveSelf;
        public bool activeInHierarchy => mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy);
        public bool isStatic { get; set; }

        internal RectTransform UseRectTransform()
        {
            if (mTransform is RectTransform r) return r;
            r = new RectTransform { mGo = this };
            r.TakeOver(mTransform);
            mComponents[mComponents.IndexOf(mTransform)] = r;
            mTransform = r;
            return r;
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            bool was = activeInHierarchy;
            mActiveSelf = value;
            if (was != activeInHierarchy) Frame.ActiveChanged(this, !was);
        }

        public bool CompareTag(string t) => tag == t;

        public Component AddComponent(Type t)
        {
            if (t == typeof(RectTransform)) return UseRectTransform();
            if (t == typeof(Transform)) return mTransform;
            var c = (Component)Activator.CreateInstance(t, true);
            c.mGo = this;
            mComponents.Add(c);
            if (c is Collider2D col && !mIsAsset) Physics2D.sColliders.Add(col);
            Frame.ComponentAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type t) => mComponents.FirstOrDefault(c => !c.mDestroyed && t.IsInstanceOfType(c));
        public T GetComponent<T>()
        {
            foreach (var c in mComponents) if (!c.mDestroyed && c is T t) return t;
            return default;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() => mComponents.Where(c => !c.mDestroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            Collect(this, includeInactive, r);
            return r.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> r)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            r.AddRange(go.GetComponents<T>());
            foreach (var ch in go.mTransform.mChildren.ToArray()) Collect(ch.gameObject, includeInactive, r);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = mTransform; t != null; t = t.mParent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        public T[] GetComponentsInParent<T>()
        {
            var r = new List<T>();
            for (var t = mTransform; t != null; t = t.mParent) r.AddRange(t.gameObject.GetComponents<T>());
            return r.ToArray();
        }

        /// <summary>
        /// The options argument is not passed on to Frame.Send here; in Unity, RequireReceiver logs
        /// an error when no component has the method.
        /// </summary>
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => Frame.Send(this, method, value);
        public void SendMessage(string method, SendMessageOptions options) => Frame.Send(this, method, null);
        public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is dropped here too.
            foreach (var t in mTransform.GetComponentsInChildren<Transform>(true)) Frame.Send(t.gameObject, method, value);
        }

        /// <summary>Active objects only; a name with '/' is a path from a root object.</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var go in Frame.sObjects.ToArray())
            {
                if (go.mDestroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.mTransform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.mParent; ok = t != null && t.name == parts[i]; }
                if (ok && (!name.StartsWith("/") || t.mParent == null)) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that was never defined gives an empty array here, where Unity throws an exception
        /// for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
            => Frame.sObjects.Where(g => !g.mDestroyed && g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public partial class Component : Object
    {
        [NonSerialized] internal GameObject mGo;
        public GameObject gameObject => mGo;
        public Transform transform => mGo?.transform;
        public override string name { get => mGo?.name; set { if (mGo != null) mGo.name = value; } }
        public string tag { get => mGo.tag; set => mGo.tag = value; }
        public bool CompareTag(string t) => mGo.tag == t;
        public Component GetComponent(Type t) => mGo.GetComponent(t);
        public T GetComponent<T>() => mGo.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => mGo.TryGetComponent(out component);
        public T[] GetComponents<T>() => mGo.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => mGo.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => mGo.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => mGo.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>() => mGo.GetComponentsInParent<T>();
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => mGo.SendMessage(method, value);
        public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => mGo.BroadcastMessage(method, value);
    }

    public partial class Behaviour : Component
    {
        bool mEnabled = true;
        public bool enabled
        {
            get => mEnabled;
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (mGo != null && mGo.activeInHierarchy && !mGo.mIsAsset) Frame.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled => mEnabled && mGo != null && mGo.activeInHierarchy;
    }

    public partial class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool mAwoken, mStarted;
        [NonSerialized] internal readonly List<Coroutine> mRoutines = new List<Coroutine>();
        [NonSerialized] internal readonly List<(string method, float at, float repeat)> mInvokes = new List<(string, float, float)>();

        public Coroutine StartCoroutine(IEnumerator routine) => Frame.StartRoutine(this, routine);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Frame.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var args = m.GetParameters().Length == 1 ? new[] { Frame.ConvertArg(value, m.GetParameters()[0].ParameterType) } : null;
            var c = Frame.StartRoutine(this, (IEnumerator)m.Invoke(this, args));
            if (c != null) c.mName = methodName;
            return c;
        }
        public void StopCoroutine(Coroutine c) { if (c != null) c.mDone = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in mRoutines) if (c.mStack.Count > 0 && c.mStack.ToArray().Last() == routine) c.mDone = true; }
        public void StopCoroutine(string methodName) { foreach (var c in mRoutines) if (c.mName == methodName) c.mDone = true; }
        public void StopAllCoroutines() { foreach (var c in mRoutines) c.mDone = true; }
        public void Invoke(string methodName, float time) => mInvokes.Add((methodName, Time.time + time, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => mInvokes.Add((methodName, Time.time + time, repeatRate));
        public void CancelInvoke() => mInvokes.Clear();
        public void CancelInvoke(string methodName) => mInvokes.RemoveAll(i => i.method == methodName);
        public bool IsInvoking(string methodName) => mInvokes.Any(i => i.method == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public partial class Transform : Component, IEnumerable
    {
        internal Vector3 mLocalPos;
        internal Quaternion mLocalRot = Quaternion.identity;
        internal Vector3 mLocalScale = Vector3.one;
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        internal void TakeOver(Transform old)
        {
            mLocalPos = old.mLocalPos; mLocalRot = old.mLocalRot; mLocalScale = old.mLocalScale;
            mParent = old.mParent;
            if (mParent != null) mParent.mChildren[mParent.mChildren.IndexOf(old)] = this;
            foreach (var c in old.mChildren) { mChildren.Add(c); c.mParent = this; }
        }

        public Vector3 localPosition { get => mLocalPos; set => mLocalPos = value; }
        public Quaternion localRotation { get => mLocalRot; set => mLocalRot = value; }
        public Vector3 localScale { get => mLocalScale; set => mLocalScale = value; }
        public Vector3 localEulerAngles { get => mLocalRot.eulerAngles; set => mLocalRot = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => mParent == null ? mLocalPos : mParent.TransformPoint(mLocalPos);
            set => mLocalPos = mParent == null ? value : mParent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => mParent == null ? mLocalRot : mParent.rotation * mLocalRot;
            set => mLocalRot = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale);
        /// <summary>
        /// The right and up setters have empty bodies here, so assigning them changes nothing;
        /// Unity's setters rotate the transform so that axis points along the value.
        /// </summary>
        public Vector3 right { get => rotation * Vector3.right; set { } }
        public Vector3 up { get => rotation * Vector3.up; set { } }
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = mLocalPos + mLocalRot * Vector3.Scale(mLocalScale, p);
            return mParent == null ? local : mParent.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (mParent != null) p = mParent.InverseTransformPoint(p);
            var v = Quaternion.Inverse(mLocalRot) * (p - mLocalPos);
            return new Vector3(Div(v.x, mLocalScale.x), Div(v.y, mLocalScale.y), Div(v.z, mLocalScale.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Translate(Vector3 v) => Translate(v, Space.Self);
        public void Translate(Vector3 v, Space space) => position += space == Space.Self ? rotation * v : v;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 euler) => mLocalRot = mLocalRot * Quaternion.Euler(euler);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        /// <summary>
        /// LookAt has an empty body here, so nothing turns; Unity rotates the transform so that its
        /// forward axis points at the target.
        /// </summary>
        public void LookAt(Transform target) { }

        public Transform parent { get => mParent; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == mParent) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            mParent?.mChildren.Remove(this);
            mParent = p;
            p?.mChildren.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                mLocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (was != gameObject.activeInHierarchy) Frame.ActiveChanged(gameObject, !was);
        }
        public Transform root => mParent == null ? this : mParent.root;
        public int childCount => mChildren.Count;
        public Transform GetChild(int i) => mChildren[i];
        public int GetSiblingIndex() => mParent == null ? 0 : mParent.mChildren.IndexOf(this);
        /// <summary>
        /// A root transform keeps its place here, since only a parent's child list is reordered;
        /// Unity reorders root objects within their scene.
        /// </summary>
        public void SetSiblingIndex(int i) { if (mParent == null) return; mParent.mChildren.Remove(this); mParent.mChildren.Insert(Mathf.Clamp(i, 0, mParent.mChildren.Count), this); }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.mParent) if (t == p) return true; return false; }
        public void DetachChildren() { foreach (var c in mChildren.ToArray()) c.SetParent(null); }
        /// <summary>Finds a child by name or by a path "a/b", inactive ones included.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.mChildren.FirstOrDefault(c => !c.mDestroyed && c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public IEnumerator GetEnumerator() => mChildren.ToArray().GetEnumerator();
    }

    public partial class RectTransform : Transform
    {
    }
}
