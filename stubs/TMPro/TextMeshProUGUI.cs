// Stand-in for TMPro.TextMeshProUGUI (TextMeshPro package): a TextMeshPro text on a UI canvas.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
