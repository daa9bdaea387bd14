// Stand-in for the Unity engine (UnityEngine.AI): NavMeshAgent moving straight toward its destination (there is no navigation
// mesh), crossing an OffMeshLink whose start it reaches on its way.
using System.Linq;
using UnityEngine;

namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        Vector3 dest;
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float baseOffset { get; set; }
        public bool autoBraking { get; set; } = true;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }
        public bool pathPending => false;
        public bool isOnNavMesh => isOn;
        // True while the agent crosses an off-mesh link (or while the host sets it).
        public bool isOnOffMeshLink { get; set; }
        OffMeshLink link;
        public bool autoTraverseOffMeshLink { get; set; } = true;
        public Vector3 velocity { get; set; }
        public Vector3 desiredVelocity => velocity;
        public Vector3 nextPosition { get => transform.position; set => transform.position = value; }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, dest) : 0f;
        public Vector3 destination { get => dest; set => SetDestination(value); }

        public bool SetDestination(Vector3 target)
        {
            if (!isOn)
            {
                Engine.Record("error", "\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            dest = target;
            hasPath = true;
            return true;
        }
        public void ResetPath() { hasPath = false; velocity = Vector3.zero; }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; ResetPath(); return true; }
        public void Move(Vector3 offset) => transform.position += offset;
        public void CompleteOffMeshLink() { isOnOffMeshLink = false; link = null; }

        internal override void Tick(float dt)
        {
            if (!hasPath) return;
            if (isStopped) { velocity = Vector3.zero; return; }
            if (link != null && !Cross(link.endTransform.position, dt)) return;
            var to = dest - transform.position;
            float dist = to.magnitude;
            if (dist <= Mathf.Max(stoppingDistance, 0.001f)) { ResetPath(); return; }
            var dir = to / dist;
            velocity = dir * speed;
            if (updatePosition) transform.position += dir * Mathf.Min(speed * dt, dist);
            var flat = new Vector3(dir.x, 0, dir.z);
            if (updateRotation && flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
            if (Vector3.Distance(transform.position, dest) <= Mathf.Max(stoppingDistance, 0.001f)) ResetPath();
            // A link whose start the agent has reached, and whose end lies nearer the destination, is crossed next.
            if (!hasPath) return;
            link = Engine.components.OfType<OffMeshLink>().FirstOrDefault(l => l.isOn && l.startTransform != null && l.endTransform != null
                && Vector3.Distance(transform.position, l.startTransform.position) <= Mathf.Max(radius, speed * dt)
                && Vector3.Distance(l.endTransform.position, dest) < Vector3.Distance(l.startTransform.position, dest));
            if (link != null) isOnOffMeshLink = true;
        }

        // Moves toward the link's end at the agent's speed; true once there (the link is done).
        bool Cross(Vector3 end, float dt)
        {
            var to = end - transform.position;
            transform.position += to.normalized * Mathf.Min(speed * dt, to.magnitude);
            velocity = to.normalized * speed;
            if (Vector3.Distance(transform.position, end) > 0.001f) return false;
            CompleteOffMeshLink();
            return true;
        }
    }

    // A link between two points that the navigation mesh does not join (a jump, a drop); agents cross it start to end.
    public sealed class OffMeshLink : Behaviour
    {
        public Transform startTransform { get; set; }
        public Transform endTransform { get; set; }
    }

    public sealed class NavMeshObstacle : Behaviour
    {
        public bool carving { get; set; }
    }
}
