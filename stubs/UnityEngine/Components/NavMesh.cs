// Stand-in for Unity's navigation types NavMeshAgent, NavMeshPath, NavMesh and NavMeshHit (not
// the engine). No nav-mesh is baked here: the ground counts as open and flat everywhere, so a
// path is the straight line to the target, a sampled position is the position itself and a
// nav-mesh raycast meets no edge. The agent holds its settings and, while it has a path, moves its
// object along the straight line to the destination at its speed each frame (Host.Step), as Unity's
// agents move theirs; it has no path once it arrives or is stopped.
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        private bool pathSet;
        private Vector3 target;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float radius { get; set; } = 0.5f;

        public bool hasPath { get { return pathSet; } }

        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }

        // The straight path is made at once, so no path is ever still being computed.
        public bool pathPending { get { return false; } }

        public float remainingDistance
        {
            get { return pathSet ? Vector3.Distance(transform.position, target) : 0f; }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            pathSet = true;
            return true;
        }

        public void Stop()
        {
            pathSet = false;
        }

        // One frame of the agents' walk: each enabled agent with a path steps toward its destination.
        internal static void MoveAll(float deltaTime)
        {
            foreach (NavMeshAgent agent in FindObjectsOfType<NavMeshAgent>())
            {
                if (!agent.enabled || !agent.pathSet)
                    continue;
                Vector3 to = agent.target - agent.transform.position;
                float step = agent.speed * deltaTime;
                if (to.magnitude <= step)
                {
                    agent.transform.position = agent.target;
                    agent.pathSet = false;
                }
                else
                    agent.transform.position += to.normalized * step;
            }
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new[] { transform.position, targetPosition };
            return true;
        }

        // Open ground: nothing blocks the way, the hit is the target point.
        public bool Raycast(Vector3 targetPosition, out NavMeshHit hit)
        {
            hit = new NavMeshHit { position = targetPosition, distance = Vector3.Distance(transform.position, targetPosition) };
            return false;
        }
    }

    public class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
    }

    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, hit = true };
            return true;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public float distance { get; set; }
        public bool hit { get; set; }
    }

    // Stand-in for Unity's NavMeshPathStatus (not the engine).
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }
}
