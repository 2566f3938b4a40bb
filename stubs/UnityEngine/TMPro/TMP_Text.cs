// Stand-in for the TextMeshPro package's TMPro.TMP_Text: the text and colour of a label, drawn
// nowhere.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
