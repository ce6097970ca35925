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

        [SerializeField] private float minLimit = 0f;
        [SerializeField] private float maxLimit = 1f;
        [SerializeField] private bool onlyWholeNumbers;
        [SerializeField] private float currentValue;
        [SerializeField] private SliderEvent changedEvent = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return changedEvent; }
            set { changedEvent = value; }
        }

        public float value
        {
            get { return currentValue; }
            set { Set(value); }
        }

        public float minValue
        {
            get { return minLimit; }
            set { minLimit = value; Set(currentValue); }
        }

        public float maxValue
        {
            get { return maxLimit; }
            set { maxLimit = value; Set(currentValue); }
        }

        public bool wholeNumbers
        {
            get { return onlyWholeNumbers; }
            set { onlyWholeNumbers = value; Set(currentValue); }
        }

        private float Bound(float input)
        {
            float lo = Mathf.Min(minLimit, maxLimit);
            float hi = Mathf.Max(minLimit, maxLimit);
            float result = Mathf.Clamp(input, lo, hi);
            if (onlyWholeNumbers) result = Mathf.Round(result);
            return result;
        }

        /// <summary>
        /// Only the stored value changes and listeners are called, whereas the engine's Slider also
        /// moves its fill and handle graphics to match the new value.
        /// </summary>
        private void Set(float input)
        {
            float bounded = Bound(input);
            if (bounded == currentValue) return;
            currentValue = bounded;
            changedEvent.Invoke(currentValue);
        }
    }
}
