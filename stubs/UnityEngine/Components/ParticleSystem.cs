// Stand-in for Unity's UnityEngine.ParticleSystem (not the engine): holds its settings and its
// playing state and time; no particles are made.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float playbackSpeed { get; set; } = 1f;

        public bool isPlaying { get; private set; }

        public float time { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        // Moves the system's time on by t (from 0 when restart), and pauses it, as Unity does.
        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = (restart ? 0f : time) + t;
            isPlaying = false;
        }
    }
}
