// Stand-in for Unity's Animator. A controller is plain text data (src/Resources/Anim/*.txt), one
// line each:
//   state NAME LENGTH [loop | next STATE]        the first state is the entry state
//   event STATE TIME METHOD [ARG]                sent to the object's scripts like SendMessage; an ARG
//                                                @PATH is an object reference: the child Transform at PATH
//   switch STATE FROM TO CHILD                   child's collider (else the child) on in [FROM, TO); . is the object itself
//   go FROM|* TO COND...                         COND: trigger:NAME, NAME=true|false, NAME>V, NAME<V, NAME==V
// It does no rendering.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal class State { public string name, next; public float length = 1; public bool loop; }
        internal class Event { public string state, method, arg; public float time; }
        internal class Switch { public string state, child; public float from, to; }
        internal class Go { public string from, to; public string[] conds; }
        internal readonly List<State> mStates = new List<State>();
        internal readonly List<Event> mEvents = new List<Event>();
        internal readonly List<Switch> mSwitches = new List<Switch>();
        internal readonly List<Go> mGos = new List<Go>();
        /// <summary>
        /// Always an empty array here; Unity lists the controller's clips.
        /// </summary>
        public AnimationClip[] animationClips => new AnimationClip[0];

        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        internal static RuntimeAnimatorController Parse(string name, string text)
        {
            var c = new RuntimeAnimatorController { name = name };
            foreach (var raw in text.Split('\n'))
            {
                var p = raw.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 0 || p[0].StartsWith("#")) continue;
                switch (p[0])
                {
                    case "state":
                        c.mStates.Add(new State { name = p[1], length = F(p[2]), loop = p.Length > 3 && p[3] == "loop",
                            next = p.Length > 4 && p[3] == "next" ? p[4] : null });
                        break;
                    case "event":
                        c.mEvents.Add(new Event { state = p[1], time = F(p[2]), method = p[3], arg = p.Length > 4 ? p[4] : null });
                        break;
                    case "switch":
                        c.mSwitches.Add(new Switch { state = p[1], from = F(p[2]), to = F(p[3]), child = p[4] });
                        break;
                    case "go":
                        c.mGos.Add(new Go { from = p[1], to = p[2], conds = p.Skip(3).ToArray() });
                        break;
                }
            }
            return c;
        }

        internal State Find(string state) => mStates.FirstOrDefault(s => s.name == state);
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>
        /// Both indexers ignore sets and read null; Unity stores and returns the override clip.
        /// </summary>
        public AnimationClip this[string name] { get => null; set { } }
        public AnimationClip this[AnimationClip clip] { get => null; set { } }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public struct AnimatorStateInfo
    {
        internal string mName;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool loop { get; internal set; }
        public int shortNameHash => Animator.StringToHash(mName ?? "");
        public bool IsName(string name) => name == mName || name == "Base Layer." + mName;
    }

    public partial class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        public bool applyRootMotion;
        [NonSerialized] string mState;
        [NonSerialized] float mTime;
        [NonSerialized] int mFired;
        [NonSerialized] readonly HashSet<string> mTriggers = new HashSet<string>();
        [NonSerialized] readonly Dictionary<string, float> mParams = new Dictionary<string, float>();

        /// <summary>
        /// Fixed at one layer; the layer arguments below are ignored.
        /// </summary>
        public int layerCount => 1;
        /// <summary>
        /// Uses string.GetHashCode, so values need not match Unity's StringToHash.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        /// <summary>
        /// An override controller plays its base controller's states unchanged, since clip
        /// overrides are not kept here.
        /// </summary>
        RuntimeAnimatorController Data => runtimeAnimatorController is AnimatorOverrideController o ? o.runtimeAnimatorController : runtimeAnimatorController;
        string Current
        {
            get
            {
                if (mState == null && Data != null && Data.mStates.Count > 0) Enter(Data.mStates[0].name);
                return mState;
            }
        }

        public void Play(string stateName) => Play(stateName, -1, 0);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            Enter(stateName);
            var st = Data?.Find(stateName);
            if (st != null) mTime = normalizedTime * st.length;
        }

        void Enter(string state)
        {
            if (mState != null && Data != null) SetSwitches(mState, -1);
            mState = state;
            mTime = 0;
            mFired = 0;
        }

        public void SetTrigger(string name) => mTriggers.Add(name);
        public void ResetTrigger(string name) => mTriggers.Remove(name);
        public void SetBool(string name, bool v) => mParams[name] = v ? 1 : 0;
        public bool GetBool(string name) => mParams.TryGetValue(name, out var v) && v != 0;
        public void SetFloat(string name, float v) => mParams[name] = v;
        public float GetFloat(string name) => mParams.TryGetValue(name, out var v) ? v : 0;
        public void SetInteger(string name, int v) => mParams[name] = v;
        public int GetInteger(string name) => (int)GetFloat(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            var st = Current == null ? null : Data?.Find(mState);
            float len = st?.length ?? 1;
            // Tick wraps a looping state's time, so normalizedTime restarts from 0 on each loop;
            // in Unity it keeps growing, its whole part counting the loops.
            return new AnimatorStateInfo { mName = mState, length = len, loop = st?.loop ?? false, normalizedTime = len > 0 ? mTime / len : 1 };
        }

        public void Update(float deltaTime) => Tick(deltaTime);

        /// <summary>One animation step: transitions, time, clip events and timed switches.</summary>
        internal void Tick(float dt)
        {
            var data = Data;
            if (data == null || Current == null) return;
            foreach (var go in data.mGos)
            {
                if (go.from != "*" ? go.from != mState : go.to == mState && !go.conds.Any(c => c.StartsWith("trigger:"))) continue;
                if (!go.conds.All(Holds)) continue;
                foreach (var c in go.conds) if (c.StartsWith("trigger:")) mTriggers.Remove(c.Substring(8));
                Enter(go.to);
                break;
            }
            var st = data.Find(mState);
            if (st == null) return;
            mTime += dt * speed;
            FireEvents(st);
            if (st.loop && st.length > 0 && mTime >= st.length) { mTime -= st.length; mFired = 0; FireEvents(st); }
            else if (st.next != null && mTime >= st.length) { Enter(st.next); FireEvents(data.Find(mState)); }
            if (mState != null) SetSwitches(mState, mTime);
        }

        bool Holds(string c)
        {
            if (c.StartsWith("trigger:")) return mTriggers.Contains(c.Substring(8));
            foreach (var op in new[] { "==", "=", ">", "<" })
            {
                int i = c.IndexOf(op, StringComparison.Ordinal);
                if (i < 0) continue;
                string name = c.Substring(0, i), val = c.Substring(i + op.Length);
                float v = GetFloat(name);
                float w = val == "true" ? 1 : val == "false" ? 0 : float.Parse(val, CultureInfo.InvariantCulture);
                return op == ">" ? v > w : op == "<" ? v < w : v == w;
            }
            return false;
        }

        void FireEvents(RuntimeAnimatorController.State st)
        {
            if (st == null) return;
            var events = Data.mEvents.Where(e => e.state == st.name).OrderBy(e => e.time).ToList();
            string state = mState;
            while (mFired < events.Count && events[mFired].time <= mTime + 1e-5f && mState == state)
            {
                var e = events[mFired++];
                // A method that no script on the object defines is skipped silently; Unity reports
                // an animation event with no receiver as an error.
                Frame.Send(gameObject, e.method, e.arg != null && e.arg.StartsWith("@") ? transform.Find(e.arg.Substring(1)) : (object)e.arg);
            }
        }

        void SetSwitches(string state, float t)
        {
            foreach (var s in Data.mSwitches.Where(w => w.state == state))
            {
                var child = s.child == "." ? transform : transform.Find(s.child);
                if (child == null) continue;
                bool on = t >= s.from && t < s.to;
                var col = child.GetComponent<Collider2D>();
                if (col != null) col.enabled = on;
                else child.gameObject.SetActive(on);
            }
        }
    }
}
