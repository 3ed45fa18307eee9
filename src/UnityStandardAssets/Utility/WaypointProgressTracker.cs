using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Follows the car's progress along the circuit (the numbered route points, the children of
    /// Cenario/Essentials/UICircuit) and keeps the target the car steers at a short look-ahead in
    /// front of the car's own place on the route.
    /// </summary>
    public class WaypointProgressTracker : MonoBehaviour
    {
        public Transform target;
        public float lookAhead = 10f;

        private Transform[] route;
        private int progressPoint;

        /// <summary>
        /// Takes the circuit's route points, ordered by their numeric tags, on the stretch to the first.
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
        /// After a respawn at a checkpoint, the car is on the stretch after it.
        /// </summary>
        public void setProgressPoint(int waypoint, int carIndex)
        {
            aimAfter(waypoint);
        }

        /// <summary>
        /// When the car crosses a new checkpoint, it is on the stretch after it.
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
            // Moves on to the next stretch once the car has passed the end of this one.
            for (int n = 0; n < route.Length && along(progressPoint) >= 1; n++)
                progressPoint = (progressPoint + 1) % route.Length;
            placeTarget();
        }

        /// <summary>
        /// How far along the stretch that ends at route point p the car is, 0 at its start and 1 at its end.
        /// </summary>
        private float along(int p)
        {
            Vector3 start = route[(p + route.Length - 1) % route.Length].position;
            Vector3 stretch = route[p].position - start;
            Vector3 car = transform.position - start;
            stretch.y = car.y = 0;
            return Vector3.Dot(car, stretch) / stretch.sqrMagnitude;
        }

        /// <summary>
        /// Puts the target lookAhead metres along the route from the car's place on its stretch.
        /// </summary>
        private void placeTarget()
        {
            if (target == null)
                return;
            int p = progressPoint;
            Vector3 start = route[(p + route.Length - 1) % route.Length].position;
            Vector3 from = Vector3.Lerp(start, route[p].position, along(p));
            float left = lookAhead;
            for (int n = 0; n < route.Length && (route[p].position - from).magnitude < left; n++)
            {
                left -= (route[p].position - from).magnitude;
                from = route[p].position;
                p = (p + 1) % route.Length;
            }
            target.position = from + (route[p].position - from).normalized * left;
            target.rotation = route[p].rotation;
        }
    }
}
