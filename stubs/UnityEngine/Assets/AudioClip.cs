// Stand-in for Unity's UnityEngine.AudioClip (not the engine): a silent clip with a name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
