// Stand-in for Unity's UnityEngine.Shader (not the engine): a named shader; nothing is drawn.
namespace UnityEngine
{
    public class Shader : Object
    {
        // Every shader name is found: the stand-in has no shader list to miss from.
        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }
}
