// Stand-in for Unity's render pipeline types (URP Volume and its overrides, 2D lights) and the
// audio mixer namespace: plain holders of the values set. It does no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public class VolumeParameter<T> { public T value; }
    public class ClampedFloatParameter : VolumeParameter<float> { }
    public class MinFloatParameter : VolumeParameter<float> { }
    public class FloatParameter : VolumeParameter<float> { }
    public class ColorParameter : VolumeParameter<Color> { }

    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;
    }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();
        public T Add<T>() where T : VolumeComponent, new() { var c = new T(); components.Add(c); return c; }
        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.Find(c => c is T) as T;
            return component != null;
        }
    }

    public class Volume : MonoBehaviour
    {
        public VolumeProfile profile = new VolumeProfile();
        public float weight = 1;
    }

    /// <summary>Named by a `using static` in src/; nothing inside is used.</summary>
    public class DebugUI { }
}

namespace UnityEngine.Rendering.Universal
{
    public class ColorAdjustments : VolumeComponent
    {
        public FloatParameter postExposure = new FloatParameter();
        public ColorParameter colorFilter = new ColorParameter { value = Color.white };
    }

    public class DepthOfField : VolumeComponent
    {
        public ClampedFloatParameter focalLength = new ClampedFloatParameter { value = 50 };
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity = 1;
        public Color color = Color.white;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
