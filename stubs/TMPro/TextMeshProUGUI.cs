// Stand-in for TextMeshPro's TMPro.TextMeshProUGUI (package not available here): the UI label component, the
// concrete TMP_Text put on objects.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
