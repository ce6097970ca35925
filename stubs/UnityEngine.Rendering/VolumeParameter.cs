// Stand-in for UnityEngine.Rendering.VolumeParameter<T> and FloatParameter (Unity render pipeline
// core): one setting of a volume component, read and written through `value`.
using System;

namespace UnityEngine.Rendering
{
    [Serializable]
    public class VolumeParameter<T>
    {
        [SerializeField] private T m_Value;

        public VolumeParameter(T value) { m_Value = value; }

        public virtual T value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }

    [Serializable]
    public class FloatParameter : VolumeParameter<float>
    {
        public FloatParameter(float value) : base(value) { }
    }
}
