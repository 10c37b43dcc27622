// Stand-in for Unity's UnityEngine.Font (not the engine): a named font; nothing is drawn.
namespace UnityEngine
{
    public class Font : Object
    {
        // No glyph texture here to fill.
        public void RequestCharactersInTexture(string characters)
        {
        }
    }
}
