// Stand-in for Unity's UI (UnityEngine.UI.Image) and TextMesh Pro (TMPro.TMP_Text, TextMeshProUGUI): the text and
// colour that the scripts set, with nothing drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
    }
}

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
