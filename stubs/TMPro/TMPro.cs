// Stand-in for TextMesh Pro (namespace TMPro): a text component that holds its text.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        string value = "";
        public string text { get { return value; } set { this.value = value ?? ""; } }
    }
}
