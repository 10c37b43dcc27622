// Stand-in for Unity's UnityEngine.Renderer and SpriteRenderer (not the engine): hold what is
// set on them; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material sharedMat;
        private Material instanceMat;

        public bool enabled { get; set; } = true;
        public bool useLightProbes { get; set; }

        // Reading material gives this renderer its own copy of the shared material, as Unity does.
        public Material material
        {
            get
            {
                if (instanceMat == null)
                {
                    instanceMat = sharedMat != null ? new Material(sharedMat) : new Material(Shader.Find("Standard"));
                    sharedMat = instanceMat;
                }
                return instanceMat;
            }
            set
            {
                instanceMat = value;
                sharedMat = value;
            }
        }

        public Material sharedMaterial
        {
            get { return sharedMat; }
            set { sharedMat = value; instanceMat = null; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }
}
