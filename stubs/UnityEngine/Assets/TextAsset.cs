// Stand-in for Unity's UnityEngine.TextAsset (not the engine): a text file's contents.
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Holds the text as UTF-8 bytes; text decodes them on each read.
    /// </summary>
    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this(string.Empty)
        {
        }

        public TextAsset(string text)
        {
            data = Encoding.UTF8.GetBytes(text ?? string.Empty);
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(data); }
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public override string ToString() { return text; }
    }
}
