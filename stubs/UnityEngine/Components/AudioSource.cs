// Stand-in for Unity's UnityEngine.AudioSource (not the engine): holds its clip and settings;
// Play/Stop only change isPlaying, nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;

        // A clip is "playing" until Stop; the stand-in has no clip length to run out.
        public bool isPlaying { get { return playing && clip != null; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }
    }

    // Stand-in for Unity's UnityEngine.AudioRolloffMode (not the engine).
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2
    }
}
