// Stand-in for TextMesh Pro's UI label (TMPro.TextMeshProUGUI): holds the text, draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text { get; set; }

        public void SetText(string value)
        {
            text = value;
        }
    }
}
