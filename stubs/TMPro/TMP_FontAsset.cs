// Stand-in for TMPro.TMP_FontAsset (TextMeshPro package): a font asset, referenced only; it holds no glyphs here.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
    }
}
