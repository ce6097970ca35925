// Stand-in for TMPro.TMP_InputValidator (TextMeshPro package): the asset type of a custom input
// field validator; Validate gets the text, the caret position and the typed character, and
// returns the character accepted ('\0' to refuse it).
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
