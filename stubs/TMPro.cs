// Stand-in for TextMesh Pro's UI text (TMPro.TextMeshProUGUI): keeps its text and colour.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = string.Empty;
    }
}
