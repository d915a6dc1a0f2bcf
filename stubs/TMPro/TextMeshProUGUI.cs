// Plain stand-in of TextMeshPro's UI text (TMPro): it holds the text, and draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
