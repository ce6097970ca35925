// Stand-in for UnityEngine.UI.Slider (Unity UI package): a value kept between minValue and maxValue
// (rounded when wholeNumbers); setting it to a new value raises onValueChanged, as the engine does.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private bool m_WholeNumbers;
        [SerializeField] private float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; Set(m_Value); }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; Set(m_Value); }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set { m_WholeNumbers = value; Set(m_Value); }
        }

        private float Bound(float input)
        {
            float lo = Mathf.Min(m_MinValue, m_MaxValue);
            float hi = Mathf.Max(m_MinValue, m_MaxValue);
            float result = Mathf.Clamp(input, lo, hi);
            if (m_WholeNumbers) result = Mathf.Round(result);
            return result;
        }

        private void Set(float input)
        {
            float bounded = Bound(input);
            if (bounded == m_Value) return;
            m_Value = bounded;
            m_OnValueChanged.Invoke(m_Value);
        }
    }
}
