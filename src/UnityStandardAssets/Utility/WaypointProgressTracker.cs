using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Moves the target the car steers at along the circuit: the target sits on the next route
    /// point (the numbered children of Cenario/Essentials/UICircuit) and moves on to the one after
    /// once the car comes near it.
    /// </summary>
    public class WaypointProgressTracker : MonoBehaviour
    {
        public Transform target;
        public float pointToPointThreshold = 15f;

        private Transform[] route;
        private int progressPoint;

        /// <summary>
        /// Takes the circuit's route points, ordered by their numeric tags, and aims at the first.
        /// </summary>
        public void startWaypointDistance(int waypointCount)
        {
            Transform circuit = transform.root.GetComponent<RaceScriptNew>().getUICircuit();
            route = new Transform[waypointCount];
            foreach (Transform point in circuit)
                route[int.Parse(point.tag)] = point;
            progressPoint = 0;
            placeTarget();
        }

        /// <summary>
        /// After a respawn at a checkpoint, aims at the route point after it.
        /// </summary>
        public void setProgressPoint(int waypoint, int carIndex)
        {
            aimAfter(waypoint);
        }

        /// <summary>
        /// When the car crosses a new checkpoint, aims at the route point after it.
        /// </summary>
        public void setLastPosition(int waypoint, int carIndex)
        {
            aimAfter(waypoint);
        }

        private void aimAfter(int waypoint)
        {
            if (route == null)
                return;
            progressPoint = (waypoint + 1) % route.Length;
            placeTarget();
        }

        private void Update()
        {
            if (route == null)
                return;
            Vector3 toPoint = route[progressPoint].position - transform.position;
            toPoint.y = 0;
            if (toPoint.magnitude < pointToPointThreshold)
                progressPoint = (progressPoint + 1) % route.Length;
            placeTarget();
        }

        private void placeTarget()
        {
            if (target == null)
                return;
            target.position = route[progressPoint].position;
            target.rotation = route[progressPoint].rotation;
        }
    }
}
