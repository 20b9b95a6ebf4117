// Stand-in for Unity (not the engine): TextMeshPro texts (state only; the host prints them).
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        /// <summary>
        /// This is a plain field here. In TextMeshPro, setting text also marks the mesh to rebuild.
        /// </summary>
        public string text = "";
        public Color color = Color.white;
        public float fontSize = 36f;

        public void SetText(string text) => this.text = text;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text
    {
        public int sortingOrder;
    }
}
