using System;
using UnityEngine;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Vehicles.Car
{
    /// <summary>
    /// Guarantees the CarController that Awake fetches.
    /// </summary>
    [RequireComponent(typeof (CarController))]
    public class CarAIControl : MonoBehaviour
    {
        // This script provides input to the car controller in the same way
        // that the user control script does.

        // As such, it is really 'driving' the car, with no special physics or animation tricks to make the car behave properly.

        // "wander" is the user input. that is, how much the steering wheel is turned, or if the accelerator is being applied or not.
        // usually this comes in the range -1 to 1, where -1 is left steering and "full reverse" acceleration.

        public enum BrakeCondition
        {
            NeverBrake,                 // the car simply accelerates at full throttle all the time.
            TargetDirectionDifference,  // the car will brake according to the upcoming change in direction of the target. Useful for route-based AI, slowing for corners.
            TargetDistance,             // the car will brake as it approaches its target, regardless of the target's direction. Useful if you want the car to
            // head for a stationary target and come to rest when it arrives there.
        }
        [SerializeField] private bool m_Driving;
        [SerializeField] private Transform m_Target;
        [SerializeField] private bool m_StopWhenTargetReached;
        [SerializeField] private float m_SteerSensitivity = 0.05f;
        [SerializeField, Range(0f, 1f)] private float m_AccelWanderAmount = 0.1f;
        [SerializeField] private float m_AccelWanderSpeed = 0.1f;

        private float m_RandomPerlin;       // A random value for the car to base its wander on (so that AI cars don't all wander in the same pattern)
        private CarController m_CarController; // Reference to actual car controller we are controlling
        private float m_AvoidOtherCarTime;                  // time until which to avoid the car we recently collided with
        private float m_AvoidOtherCarSlowdown;              // how much to slow down due to colliding with another car, whilst avoiding
        private float m_AvoidPathOffset;                    // direction (-1 or 1) in which to offset path to avoid other car, whilst avoiding
        public float colliderSteearing;
        RaceScriptNew raceScript;
        private bool checkRight;
        private Transform car;
        private Transform[] cars;

        //=========MMR======

        public GameObject DriftParentLeft;
        public GameObject DriftParentRight;

        ParticleSystem[] mmrDriftChildsLeft;
        ParticleSystem[] mmrDriftChildsRight;

        private Vector3 currentRotation = new Vector3();
        private Quaternion originalRotation = new Quaternion();
        private Transform artist;
        float rotZ = 0f;

        // Use this for initialization
        private void Awake()
        {
            // get the car controller reference
            m_CarController = GetComponent<CarController>();

            // give the random perlin a random value
            m_RandomPerlin = Random.value*100;
        }
        /// <summary>
        /// DriftParentLeft, DriftParentRight, a RaceScriptNew on the root, and an AI figure for
        /// this car must all exist, or Start throws.
        /// </summary>
        private void Start()
        {
            mmrDriftChildsLeft = DriftParentLeft.GetComponentsInChildren<ParticleSystem>();
            mmrDriftChildsRight = DriftParentRight.GetComponentsInChildren<ParticleSystem>();

            car = transform;

            raceScript = transform.root.GetComponent<RaceScriptNew>();
            cars = raceScript.getCars();

            artist = raceScript.getAIArtist(car);

            originalRotation = artist.transform.localRotation;
            currentRotation = artist.transform.localRotation.eulerAngles;
            rotZ = originalRotation.z;
            // The rest pose keeps the figure's pitch and clears its yaw and roll.
            originalRotation = Quaternion.Euler(originalRotation.eulerAngles.x, 0, 0);
            // Clears the figure's roll so the lean starts from zero.
            artist.transform.localEulerAngles = new Vector3(artist.transform.localEulerAngles.x, artist.transform.localEulerAngles.y, artist.transform.localEulerAngles.z * 0);
        }

        /// <summary>
        /// Assigning a target also starts driving.
        /// </summary>
        public void SetTarget(Transform target)
        {
            m_Target = target;
            m_Driving = true;
        }
        public void setDriving(bool value)
        {
            m_Driving = value;
        }

        // Update is called once per frame
        private void Update()
        {
            if (m_Target == null || !m_Driving)
            {
                // No target or not driving: zero steer and throttle, full footbrake and handbrake.
                m_CarController.Move(0, 0, -1f, 1f);
            }
            else
            {
                float fwdSpeed = m_CarController.MaxSpeed;
                Vector3 target = m_Target.position;


                // The gap to MaxSpeed is clamped, so any gap of 1 or more gives full throttle.
                // With MaxSpeed 100 and speed 99.5, accel is 0.5. A wander amount of 0.1 then
                // scales it by 0.9 to 1.0.
                float accel = Mathf.Clamp((fwdSpeed - m_CarController.CurrentSpeed), -1f, 1f);

                // add some random wandering to the acceleration. 
                accel *= (1 - m_AccelWanderAmount) +
                         (Mathf.PerlinNoise(Time.time*m_AccelWanderSpeed, m_RandomPerlin)*m_AccelWanderAmount);

                // find out where the target is relative to this car, and thus the steering action required
                Vector3 localTarget = transform.InverseTransformPoint(target);
                // Signed angle to the target: 0 is straight ahead and positive is right. A target
                // 1 right and 1 ahead gives 45°, which times 0.05 is 2.25 and clamps to full lock.
                float wantedTurnAmount = Mathf.Atan2(localTarget.x, localTarget.z)*Mathf.Rad2Deg;

                // Mathf.Sign flips steering when reversing. Unity returns 1 for zero, so a stopped
                // car steers as if moving forward.
                float steer = Mathf.Clamp(wantedTurnAmount*m_SteerSensitivity, -1, 1)*Mathf.Sign(m_CarController.CurrentSpeed);




                // feed input to the car controller.
                m_CarController.Move(steer, accel, accel, 0f);


                // Fetched again each frame instead of using the cached artist; steerAI ignores
                // null.
                steerAI(raceScript.getAIArtist(car), steer);

                if (PPC.GetInt("Game Mode") != 3)
                {
                    // Index 0 is skipped, so a car at cars[0] never swings. The matched i also
                    // picks this car's entry in activeLiquidBottle.
                    for (int i = 1; i < cars.Length; i++)
                    {

                        if (car.name.Equals(cars[i].name))
                        {
                            if (!GetComponent<AICarSkills>().activeLiquidBottle[i])
                            {
                                if (steer >= 0.4f)
                                {
                                    if (GetComponent<CarController>().Speed[0] > 70)
                                    {
                                        if (transform.GetChild(5).localEulerAngles.y < 20f && transform.GetChild(5).localEulerAngles.y >= 0f)
                                        {
                                            transform.GetChild(5).localEulerAngles += new Vector3(0, Time.deltaTime * 50, 0);
                                        }
                                        else
                                        {
                                            transform.GetChild(5).localEulerAngles = new Vector3(0, 20, 0);
                                        }
                                    }
                                }
                                else if (steer <= -0.4f)
                                {
                                    if (GetComponent<CarController>().Speed[0] > 70)
                                    {
                                        // localEulerAngles reads back in 0 to 360, so a left swing
                                        // shows as 340 to 360.
                                        if ((transform.GetChild(5).localEulerAngles.y > 340 && transform.GetChild(5).localEulerAngles.y <= 360) || (transform.GetChild(5).localEulerAngles.y > -40 && transform.GetChild(5).localEulerAngles.y <= 0))
                                        {
                                            transform.GetChild(5).localEulerAngles += new Vector3(0, -Time.deltaTime * 50, 0);

                                        }
                                        else
                                        {
                                            transform.GetChild(5).localEulerAngles = new Vector3(0, 340, 0);

                                        }
                                    }
                                }
                                else
                                {
                                    // Outside the 2 to 25 and 335 to 358 bands, the swing snaps
                                    // straight to 0.
                                    if (transform.GetChild(5).localEulerAngles.y > 2 && transform.GetChild(5).localEulerAngles.y <= 25)
                                    {
                                        transform.GetChild(5).localEulerAngles -= new Vector3(0, Time.deltaTime * 50, 0);


                                    }
                                    else if (transform.GetChild(5).localEulerAngles.y < 358 && transform.GetChild(5).localEulerAngles.y >= 335)
                                    {
                                        transform.GetChild(5).localEulerAngles += new Vector3(0, Time.deltaTime * 50, 0);


                                    }
                                    else if ((transform.GetChild(5).localEulerAngles.y >= 358 && transform.GetChild(5).localEulerAngles.y <= 2) || (transform.GetChild(5).localEulerAngles.y >= -2 && transform.GetChild(5).localEulerAngles.y <= 2))
                                    {
                                        transform.GetChild(5).localEulerAngles = new Vector3(0, 0, 0);


                                    }
                                    else
                                    {
                                        transform.GetChild(5).localEulerAngles = new Vector3(0, 0, 0);


                                    }
                                }
                            }
                            // Only the first car with a matching name is handled.
                            break;
                        }
                    }
                }

                //mmr drift

                for (int i = 0; i < mmrDriftChildsLeft.Length; i++)
                {
                    // Every effect is stopped each frame and replayed below only while the turn is
                    // sharp. The right array is indexed by the left array's length, so it needs at
                    // least as many systems.
                    mmrDriftChildsLeft[i].Stop();
                    mmrDriftChildsRight[i].Stop();
                }

                if (raceScript.getStartRace())
                {

                    // Smoke plays only when the absolute steer is above 0.8.
                    if (steer < -0.8f || steer > 0.8f)
                    {
                        for (int i = 0; i < mmrDriftChildsLeft.Length; i++)
                        {
                            mmrDriftChildsLeft[i].Play();
                            mmrDriftChildsRight[i].Play();
                        }
                    }
                }
                if (raceScript.getStartRace() && steer == 0)
                {
                    for (int i = 0; i < mmrDriftChildsLeft.Length; i++)
                    {
                        mmrDriftChildsLeft[i].Stop();
                        mmrDriftChildsRight[i].Stop();
                    }
                }
            }
            // A false set through setDriving is overwritten here, so it holds for one Update only
            // unless it is set again every frame.
            m_Driving = true;
        }

        /// <summary>
        /// Leans the driver figure about z at 33°/s, up to about 20° either way. Near straight
        /// steering it plays the "dirigindo" state and eases back to originalRotation. The Animator
        /// must be on the figure.
        /// </summary>
        void steerAI(Transform artist, float steer)
        {
            if (artist != null)
            {
                if (steer < -0.15f)
                {

                    float z = artist.transform.localEulerAngles.z;
                    // Maps 0 to 360 onto -180 to 180, so a right lean reads as negative.
                    z = (z > 180) ? z - 360 : z;
                    if (artist.transform.localEulerAngles.z < 20)
                    {
                        checkRight = true;
                        rotZ = 33 * Time.deltaTime;
                        artist.transform.Rotate(new Vector3(0, 0, rotZ));

                    }
                    else
                    {
                        if (z < 20)
                        {

                            // Slerp by deltaTime*10 moves about a sixth of the way per frame at 60
                            // fps.
                            artist.transform.localRotation = Quaternion.Slerp(artist.transform.localRotation, originalRotation, Time.deltaTime * 10);
                        }
                    }

                }
                else if (steer > 0.15f)
                {
                    float z = artist.transform.localEulerAngles.z;
                    z = (z > 180) ? z - 360 : z;
                    // checkRight is set while leaning left. A right turn therefore first eases
                    // back toward rest, and the flag clears once roll is under 1°.
                    if (checkRight)
                    {

                        artist.transform.localRotation = Quaternion.Slerp(artist.transform.localRotation, originalRotation, Time.deltaTime * 10);
                    }
                    if (artist.transform.localEulerAngles.z < 1)
                    {
                        checkRight = false;
                    }
                    if (z > -20)
                    {
                        rotZ = 33 * Time.deltaTime;
                        artist.transform.Rotate(new Vector3(0, 0, -rotZ));
                    }
                }
                else
                {
                    artist.GetComponent<Animator>().Play("dirigindo");
                    rotZ = 0;
                    artist.transform.localRotation = Quaternion.Slerp(artist.transform.localRotation, originalRotation, Time.deltaTime * 10);
                }
            }
        }
    }
}
