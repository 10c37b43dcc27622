// Stand-in for Unity's UnityEngine.LightmapSettings, LightProbes and StaticBatchingUtility (not
// the engine): the scene's light probes are held as set; batching has nothing to combine.
namespace UnityEngine
{
    public sealed class LightProbes : Object
    {
    }

    public static class LightmapSettings
    {
        public static LightProbes lightProbes { get; set; }
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot)
        {
        }
    }
}
