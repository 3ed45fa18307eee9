using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    /// <summary>
    /// Drives the car without a physics engine. Move sets the wanted speed and steering; each
    /// FixedUpdate the car turns and moves along its heading on the track's plane, and keeps what
    /// forces from outside (a gravity zone, a hit) added to its body, less what its grip takes up.
    /// Speeds are in km/h.
    /// The car only accelerates between the race start and its own race end.
    /// </summary>
    public class CarController : MonoBehaviour
    {
        public float m_Topspeed = 100f;
        [SerializeField] private float m_MaximumSteerAngle = 25f;
        [SerializeField] private float m_Acceleration = 20f;
        [SerializeField] private float m_Deceleration = 30f;
        [SerializeField] private float m_BrakeDeceleration = 60f;

        /// <summary>
        /// Speed[0] is the current speed.
        /// </summary>
        public float[] Speed = new float[1];

        private float competitiveSpeed = 1f;
        private float steerAngle;
        private bool startRace;
        private bool endRace;
        private Vector3 driven;

        public float MaxSpeed { get { return m_Topspeed * competitiveSpeed; } }
        public float CurrentSpeed { get { return Speed[0]; } }

        public float getSpeed()
        {
            return Speed[0];
        }

        /// <summary>
        /// Scales the top speed, as the race does to keep rivals near the player.
        /// </summary>
        public void setCompetitiveSpeed(float competitiveSpeed)
        {
            this.competitiveSpeed = competitiveSpeed;
        }

        /// <summary>
        /// Sets the current speed at once, as a hit or a pickup does.
        /// </summary>
        public void changeSpeed(float speed)
        {
            Speed[0] = speed;
        }

        public void StopCar()
        {
            Speed[0] = 0;
            Rigidbody body = GetComponent<Rigidbody>();
            if (body != null)
                body.velocity = Vector3.zero;
            driven = Vector3.zero;
        }

        public void setStartRace(bool startRace)
        {
            this.startRace = startRace;
        }

        public void setEndRace(bool endRace)
        {
            this.endRace = endRace;
        }

        /// <summary>
        /// steering -1..1 (left to right), accel 0..1, footbrake -1..0 brakes, handbrake 0..1.
        /// Before the start and after the end the car only slows down.
        /// </summary>
        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            steering = Mathf.Clamp(steering, -1, 1);
            accel = Mathf.Clamp(accel, 0, 1);
            footbrake = -1 * Mathf.Clamp(footbrake, -1, 0);
            handbrake = Mathf.Clamp(handbrake, 0, 1);

            steerAngle = steering * m_MaximumSteerAngle;

            bool running = startRace && !endRace;
            float wanted = running ? MaxSpeed * accel : 0;
            if (footbrake > 0 || handbrake > 0)
                Speed[0] = Mathf.MoveTowards(Speed[0], 0, m_BrakeDeceleration * Mathf.Max(footbrake, handbrake) * Time.deltaTime);
            else if (Speed[0] < wanted)
                Speed[0] = Mathf.MoveTowards(Speed[0], wanted, m_Acceleration * Time.deltaTime);
            else
                Speed[0] = Mathf.MoveTowards(Speed[0], wanted, m_Deceleration * Time.deltaTime);
        }

        private void FixedUpdate()
        {
            Rigidbody body = GetComponent<Rigidbody>();
            if (body != null && body.isKinematic)
                return;
            // Turning needs speed: full steering turns up to twice the steer angle per second at
            // 30 km/h and above.
            transform.Rotate(0, steerAngle * 2f * Mathf.Clamp01(Speed[0] / 30f) * Time.deltaTime, 0);
            Vector3 heading = transform.forward;
            heading.y = 0;
            Vector3 drive = heading.normalized * (Speed[0] / 3.6f);
            Vector3 added = Vector3.zero;
            if (body != null)
            {
                // The wheels' grip (the body's drag) takes up a push along the track; gravity takes up a lift.
                float grip = Mathf.Clamp01(1 - body.drag * Time.deltaTime);
                added = body.velocity - driven;
                added = new Vector3(added.x * grip, added.y, added.z * grip);
            }
            Vector3 velocity = drive + added;
            transform.position += velocity * Time.deltaTime;
            driven = drive;
            if (body != null)
                body.velocity = velocity;
        }
    }
}
