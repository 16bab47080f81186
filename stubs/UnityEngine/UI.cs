// Stand-in for the Unity engine: the UI Text and Image components, holding what they would show.
namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Italic
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public FontStyle fontStyle;
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
