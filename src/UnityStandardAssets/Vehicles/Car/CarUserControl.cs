/*
 * Turns steering input into CarController moves and drives both a lean animation for the car's
 * performer figure and drift effects. Start finds the canvas and race objects, wires the left and
 * right buttons to downLeft, upLeft, downRight and upRight, and captures the figure's rest
 * rotation. Those handlers and the keys checked in Update set the direction and held flags. Update
 * uses those flags to lean the figure and move cameraAngle between -1 and 1, and cameraAngle in
 * turn starts or stops tire smoke and yaws the sixth child. FixedUpdate reads the same flags, or
 * the accelerometer in tilt mode, to steer.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking.Types;
using UnityEngine.UI;

namespace UnityStandardAssets.Vehicles.Car
{
    [RequireComponent(typeof(CarController))]
    public class CarUserControl : MonoBehaviour
    {
        private CarController m_Car; // the car controller we want to use
        Transform car;
        Transform[] cars;

        bool controllerType {
            get;
            set;
        }

        bool right {
            get;
            set;
        }

        bool left {
            get;
            set;
        }

        /// <summary>
        /// leftPress and rightPress record which buttons are held, while left and right record
        /// which way the car currently steers; releasing one side hands steering to the other only
        /// if its press flag is still set.
        /// </summary>
        bool rightPress {
            get;
            set;
        }

        bool leftPress {
            get;
            set;
        }

        bool LiquidBottle {
            get;
            set;
        }

        public float colliderSteearing;
        public float steeringSensitivity;

        Transform artist;

        /// <summary>
        /// Negative while steering left and positive while steering right, kept near -1 to 1 and
        /// decaying toward 0 with no input; read by getCameraAngle and by the drift check in Update
        /// at plus or minus 0.3.
        /// </summary>
        float cameraAngle {
            get;
            set;
        }

        public GameObject DriftParentLeft;
        public GameObject DriftParentRight;
        ParticleSystem[] mmrDriftChildsLeft;
        ParticleSystem[] mmrDriftChildsRight;

        Vector3 currentRotation = new Vector3();
        Quaternion originalRotation = new Quaternion();
        float rotZ = 0.0f;

        public bool controlable = true;

        private void Awake()
        {
            cameraAngle = 0;
            // get the car controller
            m_Car = GetComponent<CarController>();
        }

        void Start() {
            // The play and stop loops index the right array with the left array's length, so the
            // right parent must hold at least as many particle systems as the left.
            mmrDriftChildsLeft = DriftParentLeft.GetComponentsInChildren<ParticleSystem>();
            mmrDriftChildsRight = DriftParentRight.GetComponentsInChildren<ParticleSystem>();

            Transform canvasLower = null;
            // Scans every Transform but keeps only roots; if several canvases match, the last one
            // visited is used, and the figure comes from the root named Race(Clone).
            foreach (Transform t in FindObjectsOfType<Transform>()) {
                if (t.parent == null) {
                    if (t.name.Equals("Canvas(Clone)") || t.name.Equals("CanvasNew(Clone)"))
                        canvasLower = t;
                    if (t.name.Equals("Race(Clone)")) {
                        int selArtist = PPC.GetInt("Selected Artist");
                        if (t.GetComponent<RaceScriptNew>()) {
                            artist = t.GetComponent<RaceScriptNew>().getPlayerArtist();
                            if (artist != null) {
                                // When the race returns the figure container rather than a figure,
                                // it is narrowed to the figure for the id stored under Selected
                                // Artist.
                                if (artist.GetComponent<SelectedArtistControll>() != null)
                                    artist = artist.GetComponent<SelectedArtistControll>().getSelectedArtistTransform(selArtist);
                            } else {
                                Debug.LogError("Artist null!");
                            }
                        }
                    }
                }
            }

            // Each button gets a PointerDown and a PointerUp entry, so a held touch steers until
            // release; the canvas must have been found and both buttons must carry an
            // EventTrigger.
            Transform buttonRight = canvasLower.Find("RightButton");
            EventTrigger.Entry entryLowRight = new EventTrigger.Entry();
            entryLowRight.eventID = EventTriggerType.PointerDown;
            entryLowRight.callback.AddListener((eventData) => { downRight(); });
            buttonRight.GetComponent<EventTrigger>().triggers.Add(entryLowRight);
            entryLowRight = new EventTrigger.Entry();
            entryLowRight.eventID = EventTriggerType.PointerUp;
            entryLowRight.callback.AddListener((eventData) => { upRight(); });
            buttonRight.GetComponent<EventTrigger>().triggers.Add(entryLowRight);

            Transform buttonLeft = canvasLower.Find("LeftButton");
            EventTrigger.Entry entryLowLeft = new EventTrigger.Entry();
            entryLowLeft.eventID = EventTriggerType.PointerDown;
            entryLowLeft.callback.AddListener((eventData) => { downLeft(); });
            buttonLeft.GetComponent<EventTrigger>().triggers.Add(entryLowLeft);
            entryLowLeft = new EventTrigger.Entry();
            entryLowLeft.eventID = EventTriggerType.PointerUp;
            entryLowLeft.callback.AddListener((eventData) => { upLeft(); });
            buttonLeft.GetComponent<EventTrigger>().triggers.Add(entryLowLeft);

            car = this.transform;
            // Requires this car to sit under a root that carries RaceScriptNew.
            cars = transform.root.GetComponent<RaceScriptNew>().getCars();
            // A stored sensitivity of 0 is treated as unset and replaced by 2.
            steeringSensitivity = PPC.GetFloat("Controll Sensibility");
            if (steeringSensitivity == 0.0f)
                steeringSensitivity = 2.0f;

            // artist must be non-null by here, because the rest pose is captured from it.
            originalRotation = artist.transform.localRotation;
            currentRotation = artist.transform.localRotation.eulerAngles;
            rotZ = originalRotation.z;
            // Zeroing the quaternion's y and z components, not the Euler angles, gives the rest
            // target that every Slerp in Update aims at.
            originalRotation.y *= 0.0f;
            originalRotation.z *= 0.0f;
            // The figure's roll is set to 0, so each lean starts from upright.
            artist.transform.localEulerAngles = new Vector3(artist.transform.localEulerAngles.x, artist.transform.localEulerAngles.y, artist.transform.localEulerAngles.z * 0.0f);
        }

        void Update() {

            if (left) {
                float angle = artist.transform.localEulerAngles.z;
                // Maps the raw Euler z, which Unity reports in 0 to 360, onto -180 to 180, e.g.
                // 350 becomes -10, so a lean to the right reads as negative.
                angle = (angle > 180) ? angle - 360 : angle;

                // Under 20 degrees of raw z, the figure rolls left at 33 degrees per second and
                // checkRight is set. A figure still leaning right (raw z above 180, so angle is
                // negative) is eased back to rest instead, and between 20 and 180 it holds still.
                if (artist.transform.localEulerAngles.z < 20) {
                    checkRight = true;
                    rotZ = 33f * Time.deltaTime;
                    artist.transform.Rotate(new Vector3(0f, 0f, rotZ));
                } else if (angle < 20) {
                    artist.transform.localRotation = Quaternion.Slerp(artist.transform.localRotation, originalRotation, Time.deltaTime * 10);
                }

                // Moves toward -1 at 2 per second while still positive and at 1 per second after
                // crossing 0; it can dip just below -1 for one frame (-0.99 minus 0.02 gives
                // -1.01) before the else clamps it.
                if (cameraAngle > -1) {
                    if (cameraAngle > 0) {
                        cameraAngle -= Time.deltaTime * 2f;
                    } else {
                        cameraAngle -= Time.deltaTime * 1f;
                    }
                } else { 
                    cameraAngle = -1;
                }

            } else if (right) {
                float angle = artist.transform.localEulerAngles.z;
                angle = (angle > 180) ? angle - 360 : angle;

                // checkRight, set during a left lean, keeps easing the figure toward rest while it
                // also rolls right, and it clears only once raw z falls under 1 degree.
                if (checkRight) {
                    artist.transform.localRotation = Quaternion.Slerp(artist.transform.localRotation, originalRotation, Time.deltaTime * 10);
                }
                if (artist.transform.localEulerAngles.z < 1) {
                    checkRight = false;
                }
                // Rolls right at 33 degrees per second until the normalised angle reaches -20.
                if (angle > -20) {
                    rotZ = 33f * Time.deltaTime;
                    artist.transform.Rotate(new Vector3(0f, 0f, -rotZ));
                }

                if (cameraAngle < 1) {
                    if (cameraAngle < 0) {
                        cameraAngle += Time.deltaTime * 2f;
                    } else {
                        cameraAngle += Time.deltaTime * 1f;
                    }
                } else { 
                    cameraAngle = 1;
                }
            } else {
                // With no direction held, the figure eases back to rest and cameraAngle loses 6 ×
                // deltaTime of itself each frame, e.g. 0.5 at deltaTime 0.02 becomes 0.44; it
                // snaps to 0 only when that step would cross zero, which needs deltaTime of 1/6
                // second or more.
                artist.transform.localRotation = Quaternion.Slerp(artist.transform.localRotation, originalRotation, Time.deltaTime * 10);
                if (cameraAngle > 0) {
                    if ((cameraAngle - (Time.deltaTime * 6f * cameraAngle)) <= 0) {
                        cameraAngle = 0;
                    } else {
                        cameraAngle -= Time.deltaTime * 6f * cameraAngle;
                    }
                } else {
                    if (cameraAngle < 0) {
                        if ((cameraAngle + (Time.deltaTime * 6f * -cameraAngle)) >= 0) {
                            cameraAngle = 0;
                        } else {
                            cameraAngle += Time.deltaTime * 6f * -cameraAngle;
                        }
                    } else {
                        if (cameraAngle > 1) {
                            cameraAngle = 1;
                        } else if (cameraAngle < -1) {
                            cameraAngle = -1;
                        }
                        cameraAngle = 0;
                    }
                }
            }

            // The left keys and the right keys are two chains, so letting go of one side and
            // pressing the other in the same frame handles both; in each chain only the first
            // matching key event is handled each frame.
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow)) {
                downLeft();
            } else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.LeftArrow)) {
                upLeft();
            }
            if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow)) {
                downRight();
            } else if (Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.RightArrow)) {
                upRight();
            } else if (Input.GetKeyUp(KeyCode.P) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space)) {
                transform.root.GetComponent<RaceScriptNew>().pauseResume();
            } else if (Input.GetKeyUp(KeyCode.C) || Input.GetKeyUp(KeyCode.Alpha1) || Input.GetKeyUp(KeyCode.Joystick1Button1) || Input.GetKeyUp(KeyCode.Keypad1)) {
                transform.root.GetComponent<RaceScriptNew>().changeCamera();
            }

            // Drift effects update only while activeLiquidBottle is false; otherwise the smoke,
            // the particles and the sixth child's yaw keep their current state.
            if (transform.GetComponent<CarSkills>().activeLiquidBottle == false) {

                // At 0.3 or more, the smoke audio starts only if it is not already playing, so
                // Play does not restart it every frame, and the particles start with it unless
                // Graphic is 4.
                if (cameraAngle >= .3) {

                    if (transform.Find("Particles").Find("TireSmoke") != null && transform.Find("Particles").Find("TireSmoke").GetComponent<AudioSource>().isPlaying == false) {
                        transform.Find("Particles").Find("TireSmoke").GetComponent<AudioSource>().Play();
                        if (PPC.GetInt("Graphic") != 4)
                            for (int i = 0; i < mmrDriftChildsLeft.Length; i++) {
                                mmrDriftChildsLeft[i].Play();
                                mmrDriftChildsRight[i].Play();
                            }
                    }

                    // Above 70 on the first Speed entry, the sixth child yaws toward 10 degrees at
                    // 50 degrees per second, and any yaw outside 0 to 10 (such as 350 left from a
                    // right drift) jumps straight to 10. Children 1 to 4 get an x angle of 500 ×
                    // Time.fixedTime.
                    if (GetComponent<CarController>().Speed[0] > 70) {
                        if (transform.GetChild(5).localEulerAngles.y < 10 && transform.GetChild(5).localEulerAngles.y >= 0) {

                            transform.GetChild(5).localEulerAngles += new Vector3(0f, Time.deltaTime * 50, 0f);
                            transform.GetChild(5).GetChild(1).localEulerAngles = new Vector3(Time.fixedTime * 500, -20f, 0f);
                            transform.GetChild(5).GetChild(2).localEulerAngles = new Vector3(Time.fixedTime * 500, -20f, 0f);
                            transform.GetChild(5).GetChild(3).localEulerAngles = new Vector3(Time.fixedTime * 500, 0, 0f);
                            transform.GetChild(5).GetChild(4).localEulerAngles = new Vector3(Time.fixedTime * 500, 0, 0f);
                        }
                        else {
                            transform.GetChild(5).localEulerAngles = new Vector3(0f, 10f, 0f);
                            transform.GetChild(5).GetChild(1).localEulerAngles = new Vector3(Time.fixedTime * 500, -20f, 0f);
                            transform.GetChild(5).GetChild(2).localEulerAngles = new Vector3(Time.fixedTime * 500, -20f, 0f);
                            transform.GetChild(5).GetChild(3).localEulerAngles = new Vector3(Time.fixedTime * 500, 0, 0f);
                            transform.GetChild(5).GetChild(4).localEulerAngles = new Vector3(Time.fixedTime * 500, 0, 0f);
                        }
                    }
                } else if (cameraAngle <= -.3) {

                    if (transform.Find("Particles").Find("TireSmoke") != null && transform.Find("Particles").Find("TireSmoke").GetComponent<AudioSource>().isPlaying == false) {
                        transform.Find("Particles").Find("TireSmoke").GetComponent<AudioSource>().Play();
                        if (PPC.GetInt("Graphic") != 4)
                            for (int i = 0; i < mmrDriftChildsLeft.Length; i++) {
                                mmrDriftChildsLeft[i].Play();
                                mmrDriftChildsRight[i].Play();
                            }
                    }

                    if (GetComponent<CarController>().Speed[0] > 70) {
                        // Because Unity reports yaw in 0 to 360, a yaw of 0 steps down, reads back
                        // as about 359, and keeps decreasing inside (350, 360] until it leaves
                        // that range, when it is set to 350.
                        if ((transform.GetChild(5).localEulerAngles.y > 350 && transform.GetChild(5).localEulerAngles.y <= 360) || (transform.GetChild(5).localEulerAngles.y > -40 && transform.GetChild(5).localEulerAngles.y <= 0)) {

                            transform.GetChild(5).localEulerAngles += new Vector3(0f, -Time.deltaTime * 50, 0f);
                            transform.GetChild(5).GetChild(1).localEulerAngles = new Vector3(Time.fixedTime * 500, -340f, 0f);
                            transform.GetChild(5).GetChild(2).localEulerAngles = new Vector3(Time.fixedTime * 500, -340f, 0f);
                            transform.GetChild(5).GetChild(3).localEulerAngles = new Vector3(Time.fixedTime * 500, 0, 0f);
                            transform.GetChild(5).GetChild(4).localEulerAngles = new Vector3(Time.fixedTime * 500, 0, 0f);
                        }
                        else {
                            transform.GetChild(5).localEulerAngles = new Vector3(0f, 350f, 0f);
                            transform.GetChild(5).GetChild(1).localEulerAngles = new Vector3(Time.fixedTime * 500, -340f, 0f);
                            transform.GetChild(5).GetChild(2).localEulerAngles = new Vector3(Time.fixedTime * 500, -340f, 0f);
                            transform.GetChild(5).GetChild(3).localEulerAngles = new Vector3(Time.fixedTime * 500, 0, 0f);
                            transform.GetChild(5).GetChild(4).localEulerAngles = new Vector3(Time.fixedTime * 500, 0, 0f);
                        }
                    }
                } else {

                    // Between -0.3 and 0.3 the smoke and particles stop if playing, and a yaw
                    // within 25 degrees either side of 0 returns toward 0 at 50 degrees per
                    // second; any other yaw, including one within 2 degrees of 0, snaps to 0.
                    if (transform.Find("Particles").Find("TireSmoke") != null && transform.Find("Particles").Find("TireSmoke").GetComponent<AudioSource>().isPlaying == true) {
                        transform.Find("Particles").Find("TireSmoke").GetComponent<AudioSource>().Stop();
                        if (PPC.GetInt("Graphic") != 4)
                            for (int i = 0; i < mmrDriftChildsLeft.Length; i++) {
                                mmrDriftChildsLeft[i].Stop();
                                mmrDriftChildsRight[i].Stop();
                            }
                    }

                    if (transform.GetChild(5).localEulerAngles.y <= 25 && transform.GetChild(5).localEulerAngles.y > 2) {
                        transform.GetChild(5).localEulerAngles -= new Vector3(0f, Time.deltaTime * 50, 0f);
                    } else if (transform.GetChild(5).localEulerAngles.y >= 335 && transform.GetChild(5).localEulerAngles.y < 358) {
                        transform.GetChild(5).localEulerAngles += new Vector3(0f, Time.deltaTime * 50, 0f);
                    } else if (transform.GetChild(5).localEulerAngles.y >= 358 && transform.GetChild(5).localEulerAngles.y <= 2
                        || transform.GetChild(5).localEulerAngles.y >= -2 && transform.GetChild(5).localEulerAngles.y <= 2) {

                        transform.GetChild(5).localEulerAngles = new Vector3(0, 0, 0f);
                    } else {
                        transform.GetChild(5).localEulerAngles = new Vector3(0, 0, 0f);
                    }
                }
            }
        }

        /// <summary>
        /// Steering is applied at the physics rate, while the flags change in Update and in the
        /// button events.
        /// </summary>
        private void FixedUpdate()
        {
            // pass the input to the car!
            controllLogic();
        }

        /// <summary>
        /// Move's second argument is 1 in every branch, so only the first argument, steering,
        /// varies, and it is 0 whenever controlable is false.
        /// </summary>
        void controllLogic()
        {
            if (controlable)
            {
                // Tilt mode (Controll 2) ignores the buttons. Accelerometer x within plus or minus
                // 0.1 steers straight, and beyond that the excess is scaled, e.g. x of -0.35 with
                // sensitivity 2 steers (-0.35 + 0.1) × 2 = -0.5.
                if (PPC.GetInt("Controll") == 2)
                {
                    if (Input.acceleration.x < -.1)
                    {
                        m_Car.Move((Input.acceleration.x + .1f) * steeringSensitivity, 1, 0f, 0f);
                    }
                    else if (Input.acceleration.x > .1)
                    {
                        m_Car.Move((Input.acceleration.x - .1f) * steeringSensitivity, 1, 0f, 0f);
                    }
                    else
                    {
                        m_Car.Move(0, 1, 0f, 0f);
                    }

                }
                else if (left)
                {
                    m_Car.Move(-1.0f, 1, 0f, 0f);
                }
                else if (right)
                {
                    m_Car.Move(1.0f, 1, 0f, 0f);
                }
                else {
                    m_Car.Move(0, 1, 0f, 0f);
                }
            }
            else {
                m_Car.Move(0, 1, 0f, 0f);
            }
        }

        /// <summary>
        /// While controlable is false, presses and releases are ignored, so left and right keep the
        /// values they had when control was lost.
        /// </summary>
        public void downLeft()
        {
            if (controlable)
            {
                left = true;
                right = false;
                leftPress = true;
            }
        }

        /// <summary>
        /// Releasing left while right is still held hands steering back to right: hold right, press
        /// left, release left, and the car steers right again.
        /// </summary>
        public void upLeft()
        {
            if (controlable)
            {
                left = false;
                leftPress = false;
                if (rightPress)
                    right = true;

                if (artist != null)
                {
                    rotZ = 0;
                }
            }
        }

        public void downRight()
        {
            if (controlable)
            {
                right = true;
                left = false;
                rightPress = true;

            }
        }

        public void upRight()
        {
            if (controlable)
            {
                right = false;
                rightPress = false;
                if (leftPress)
                    left = true;

                if (artist != null)
                {
                    rotZ = 0;
                }
            }
        }

        public void controllerTypeFunction()
        {
            if (controllerType)
            {
                controllerType = false;
            } else {
                controllerType = true;
            }
        }

        float getSpeed() {
            for (int i = 0; i < cars.Length; i++) {
                if (RaceScriptNew.isPlayerCar(car.name))
                    return car.GetComponent<CarController>().getSpeed();
                if (car.name.Equals(cars[i].name))
                    return car.GetComponent<CarController>().getSpeed();
            }
            return 0;
        }

        /// <summary>
        /// Exposes cameraAngle, near -1 at a full left lean and near 1 at a full right lean.
        /// </summary>
        public float getCameraAngle()
        {
            return cameraAngle;
        }

        bool checkRight;
    }
}
