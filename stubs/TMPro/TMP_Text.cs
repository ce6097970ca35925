// Stand-in for TMPro.TMP_Text (TextMeshPro package): the base of TextMeshPro texts; a state holder
// for the string shown, its font and colour. Nothing is laid out or drawn here.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string m_text = "";
        [SerializeField] private TMP_FontAsset m_fontAsset;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public TMP_FontAsset font
        {
            get { return m_fontAsset; }
            set { m_fontAsset = value; }
        }

        /// <summary>Sets the text shown, as assigning <see cref="text"/> does.</summary>
        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
