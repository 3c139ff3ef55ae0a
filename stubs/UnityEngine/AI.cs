// Stand-in for Unity's navigation (UnityEngine.AI.NavMeshAgent): holds its destination and speed;
// there is no nav mesh, so the agent does not move by itself (its velocity stays zero).
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public bool isStopped { get; set; }
        public Vector3 destination { get; set; }
        public Vector3 velocity { get; set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
