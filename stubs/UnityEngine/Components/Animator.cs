// Stand-in for Unity's UnityEngine.Animator (not the engine): no clips are here, so every state
// plays for a set length (setting "AnimatorStateLength", seconds, default 1). The state that was
// last played or faded to is current; its normalized time grows with game time times speed,
// and with Animator.Update(deltaTime).
using System.Globalization;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private string stateName = string.Empty;
        private float stateSeconds;      // seconds played up to lastTime
        private float lastTime;          // Time.time when stateSeconds was last brought up to date
        private float playSpeed = 1f;

        public float speed
        {
            get { return playSpeed; }
            set { CatchUp(); playSpeed = value; }
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            this.stateName = stateName ?? string.Empty;
            stateSeconds = normalizedTime * StateLength;
            lastTime = Time.time;
        }

        // No blending here: the target state starts at once.
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName, -1, 0f); }

        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
        {
            Play(stateName, layer, normalizedTime);
        }

        // Moves the current state on by deltaTime (times speed).
        public void Update(float deltaTime)
        {
            CatchUp();
            stateSeconds += deltaTime * playSpeed;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            CatchUp();
            return new AnimatorStateInfo(stateName, stateSeconds / StateLength);
        }

        private static float StateLength
        {
            get { return float.Parse(Settings.Get("AnimatorStateLength", "1"), CultureInfo.InvariantCulture); }
        }

        private void CatchUp()
        {
            float now = Time.time;
            if (enabled && gameObject != null && gameObject.activeInHierarchy)
                stateSeconds += (now - lastTime) * playSpeed;
            lastTime = now;
        }
    }

    // Stand-in for Unity's UnityEngine.AnimatorStateInfo (not the engine).
    public struct AnimatorStateInfo
    {
        private readonly string name;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            this.name = name;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; private set; }

        public bool IsName(string name) { return this.name == name; }
    }
}
