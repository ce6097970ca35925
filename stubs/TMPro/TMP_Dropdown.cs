// Stand-in for TMPro.TMP_Dropdown (TextMeshPro package): a list of options and the chosen index;
// setting `value` to a new index raises onValueChanged; RefreshShownValue copies the chosen
// option's text into captionText. No list is shown here.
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
            [SerializeField] private string m_Text;

            public OptionData() { }
            public OptionData(string text) { m_Text = text; }

            public string text { get { return m_Text; } set { m_Text = value; } }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] private TMP_Text m_CaptionText;
        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private int m_Value;
        [SerializeField] private DropdownEvent m_OnValueChanged = new DropdownEvent();

        /// <summary>The text that shows the chosen option, if the scene gives one.</summary>
        public TMP_Text captionText
        {
            get { return m_CaptionText; }
            set { m_CaptionText = value; }
        }

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value ?? new List<OptionData>(); }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>The chosen index, kept within the options; -1 means nothing chosen.</summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                if (m_Options.Count == 0) return;
                int bounded = Mathf.Clamp(value, -1, m_Options.Count - 1);
                if (bounded == m_Value) return;
                m_Value = bounded;
                RefreshShownValue();
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        public void AddOptions(List<string> optionTexts)
        {
            foreach (string option in optionTexts) m_Options.Add(new OptionData(option));
            RefreshShownValue();
        }

        /// <summary>Shows the chosen option's text in captionText (empty when none is chosen).</summary>
        public void RefreshShownValue()
        {
            if (m_CaptionText == null) return;
            bool chosen = m_Value >= 0 && m_Value < m_Options.Count;
            m_CaptionText.text = chosen ? m_Options[m_Value].text : "";
        }
    }
}
