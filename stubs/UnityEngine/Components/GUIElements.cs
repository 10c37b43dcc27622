// Stand-in for Unity's legacy UnityEngine.GUIText and GUITexture (not the engine): hold what
// is set on them; nothing is drawn.
namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
    }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = string.Empty;
        public int fontSize { get; set; }
        public Vector2 pixelOffset { get; set; }
    }

    public class GUITexture : GUIElement
    {
        public Rect pixelInset { get; set; }
    }
}
