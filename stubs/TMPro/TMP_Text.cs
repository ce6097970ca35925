// Stand-in for TMPro.TMP_Text (TextMeshPro package): the base of TextMeshPro texts; a state holder
// for the string shown, its font and colour. Nothing is laid out or drawn here.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string textValue = "";
        [SerializeField] private TMP_FontAsset fontAsset;

        public virtual string text
        {
            get { return textValue; }
            set { textValue = value; }
        }

        public TMP_FontAsset font
        {
            get { return fontAsset; }
            set { fontAsset = value; }
        }

        /// <summary>Sets the text shown, as assigning <see cref="text"/> does.</summary>
        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
