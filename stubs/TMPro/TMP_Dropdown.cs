// Stand-in for TMPro.TMP_Dropdown (TextMeshPro package): a list of options and the chosen index;
// setting `value` to a new index raises onValueChanged. Nothing is shown here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string shownText;

            public OptionData(string text) { shownText = text; }

            public string text { get { return shownText; } }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] private List<OptionData> optionList = new List<OptionData>();
        [SerializeField] private int currentValue;
        [SerializeField] private DropdownEvent changedEvent = new DropdownEvent();

        public List<OptionData> options
        {
            get { return optionList; }
            set { optionList = value ?? new List<OptionData>(); }
        }

        public DropdownEvent onValueChanged
        {
            get { return changedEvent; }
            set { changedEvent = value; }
        }

        /// <summary>The chosen index, kept within the options; -1 means nothing chosen.</summary>
        public int value
        {
            get { return currentValue; }
            set
            {
                if (optionList.Count == 0) return;
                int bounded = Mathf.Clamp(value, -1, optionList.Count - 1);
                if (bounded == currentValue) return;
                currentValue = bounded;
                changedEvent.Invoke(currentValue);
            }
        }

        public void ClearOptions()
        {
            optionList.Clear();
            currentValue = 0;
        }

        public void AddOptions(List<string> optionTexts)
        {
            foreach (string option in optionTexts) optionList.Add(new OptionData(option));
        }

        /// <summary>Would redraw the chosen option's caption; nothing is drawn here.</summary>
        public void RefreshShownValue() { }
    }
}
