// Stand-in for Unity's UnityEngine.Texture and Texture2D (not the engine): blank textures that
// hold their size, filter mode and pixels; no image is decoded or drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }

    public class Texture2D : Texture
    {
        private Color32[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])pixels.Clone();
        }

        public void SetPixels32(Color32[] colors)
        {
            pixels = (Color32[])colors.Clone();
        }

        // Nothing to upload: the pixels are already held.
        public void Apply()
        {
        }
    }

    // Stand-in for Unity's UnityEngine.TextureWrapMode (not the engine).
    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    // Stand-in for Unity's UnityEngine.FilterMode (not the engine).
    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }
}
