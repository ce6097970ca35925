// Stand-in for UnityEngine.Rendering.VolumeParameter<T> and FloatParameter (Unity render pipeline
// core): one setting of a volume component, read and written through `value`.
using System;

namespace UnityEngine.Rendering
{
    [Serializable]
    public class VolumeParameter<T>
    {
        [SerializeField] private T currentValue;

        public VolumeParameter(T value) { currentValue = value; }

        public virtual T value
        {
            get { return currentValue; }
            set { currentValue = value; }
        }
    }

    [Serializable]
    public class FloatParameter : VolumeParameter<float>
    {
        public FloatParameter(float value) : base(value) { }
    }
}
