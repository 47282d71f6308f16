// Stand-in for Unity's Playables and Timeline types that src/ derives from or names; plain types,
// nothing is played. It does no rendering.
using System;
using UnityEngine.Playables;

namespace UnityEngine.Playables
{
    public struct PlayableGraph
    {
        /// <summary>
        /// Gives null here; Unity returns the graph's resolver.
        /// </summary>
        public IExposedPropertyTable GetResolver() => null;
    }
    public interface IExposedPropertyTable { }
    public struct Playable { }
    public class PlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable) { }
    }
    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }
    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        T mBehaviour;
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template)
            => new ScriptPlayable<T> { mBehaviour = template };
        public T GetBehaviour() => mBehaviour;
        public static implicit operator Playable(ScriptPlayable<T> p) => new Playable();
    }
    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public T defaultValue;
        /// <summary>
        /// Ignores the resolver and gives defaultValue; Unity looks the reference up in the
        /// resolver first.
        /// </summary>
        public T Resolve(IExposedPropertyTable resolver) => defaultValue;
    }
}

namespace UnityEngine.Timeline
{
    [Flags] public enum ClipCaps { None = 0, Looping = 1, Extrapolation = 2, ClipIn = 4, SpeedMultiplier = 8, Blending = 16, All = 31 }
    public interface ITimelineClipAsset { ClipCaps clipCaps { get; } }
    public class TimelineClip
    {
        public double start;
        public string displayName;
    }
}

namespace UnityEngine
{
    public class ScriptableObject : Object { }
}
