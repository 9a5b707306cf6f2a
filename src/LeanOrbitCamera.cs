/*
 * Orbits this camera around a look point using LeanTouch gestures. A one-finger drag changes Yaw
 * and Pitch, while a drag with three or more fingers moves the camera and shifts the look point
 * itself; LateUpdate then rebuilds the camera position at Distance from that point every frame.
 * The static flags normalMovement and startTimer form a lock shared with LeanZoom: panning or
 * pinching starts a countdown that blocks orbiting, and orbiting returns once the countdown ends
 * with no pan in progress.
 */
using UnityEngine;
using Lean.Touch;

public class LeanOrbitCamera : MonoBehaviour
{
    /// <summary>
    /// Static, so LeanZoom and any other script see the same flag; when true, one-finger drags
    /// orbit and LateUpdate eases the camera, when false, orbiting is blocked and the camera is
    /// placed directly.
    /// </summary>
    public static bool normalMovement = false;

    [Tooltip("Yaw of the orbit, Y axis")]
    public float Yaw;

    [Tooltip("Pitch of the orbit, X axis")] public float Pitch = 2.0f;
    /// <summary>
    /// Pitch limits in degrees; since LateUpdate negates Pitch, 90 puts the camera straight above
    /// the look point and -25 below its height.
    /// </summary>
    const float Y_ANGLE_MIN = -25f;
    const float Y_ANGLE_MAX = 90f;

    [Tooltip("The orbit distance")] public float Distance = 40.0f;
    [Tooltip("Sensitivity of the orbit")] public float Sensitivity = 0.25f;
    [Tooltip("The minimum camera distance")] public float DistanceMin = 1.0f;
    [Tooltip("The maximum camera distance")]                      public float DistanceMax = 100.0f;

    [Tooltip("The maximum paning distance")]
    public float PanMaxX = 1.0f;

    [Tooltip("The minimum paning distance")]
    public float PanMinX = 100.0f;

    [Tooltip("The maximum paning distance")]
    public float PanMaxY = 1.0f;

    [Tooltip("The minimum paning distance")]
    public float PanMinY = 100.0f;

    [Tooltip("The maximum paning distance")]
    public float PanMaxZ = 1.0f;

    [Tooltip("The minimum paning distance")]
    public float PanMinZ = 100.0f;

    /// <summary>
    /// The orbit centre; it starts at the world origin and changes only through three-finger
    /// panning, and LateUpdate keeps the camera Distance units from it and aimed at it.
    /// </summary>
    private Vector3 lookAtPos;
    public GameObject lookAt;
    public Transform target;
    public float yOffset = -5.0f;
    public float smoothTime = 0.3f;

    private Vector3 velocity = Vector3.zero;

    /// <summary>
    /// Seconds the pan or pinch lock lasts; timerTimeLeft counts down from it, and startTimer is
    /// static so a LeanZoom pinch can start the same countdown.
    /// </summary>
    public float timerTime = 5.0f;
    public float timerTimeLeft;
    public static bool startTimer = false;


    public Vector2 panedPosition = Vector2.zero;
    private bool paned = false;
    public bool panOn = true;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static LeanTouch events from
    /// calling into a disabled or destroyed component.
    /// </summary>
    protected virtual void OnEnable()
    {
        // Hook into the LeanTouch events
        LeanTouch.OnMultiDrag += OnMultiDrag;
        LeanTouch.OnFingerUp += OnFingerUp;
        LeanTouch.OnSoloDrag += OnSoloDrag;
    }

    protected virtual void OnDisable()
    {
        // Unhook the LeanTouch events
        LeanTouch.OnMultiDrag -= OnMultiDrag;
        LeanTouch.OnFingerUp -= OnFingerUp;
        LeanTouch.OnSoloDrag -= OnSoloDrag;
    }

    private void Start()
    {
        normalMovement = true;
        paned = false;
        this.panedPosition = Vector2.zero;
    }

    private void OnMultiDrag(Vector2 delta)
    {
        // Only drags with three or more fingers pan; LeanZoom zooms only on exactly two.
        if (LeanTouch.Fingers.Count >= 3)
        {
            transform.Translate(new Vector2(delta.x, -delta.y));
            // Every pan frame refills the countdown, so orbiting stays locked until about
            // timerTime seconds after the last pan movement.
            this.timerTimeLeft = this.timerTime;
            if (!startTimer)
            {
                startTimer = true;
            }

            panOn = true;


            float x = lookAtPos.x;
            float y = lookAtPos.y;
            float z = lookAtPos.z;

            GameObject gameObjectBoat = GameObject.FindGameObjectWithTag("BoatObject");

            if (gameObjectBoat && panOn)
            {
                float cameraX = transform.position.x;
                float cameraZ = transform.position.z;

                // The branches are tested in order on eulerAngles.y, which runs from 0 to 360:
                // above 0 and below 100 moves z; 0 itself and 100 up to 180 move x; 180 to 290
                // reach the last branch and move z the other way; above 290 moves x. Example:
                // delta.x 10 at Sensitivity 0.25 shifts the chosen axis by -2.5, or +2.5 in the
                // last branch.
                if (transform.eulerAngles.y < 100 && transform.eulerAngles.y > 0)
                {
                    z = lookAtPos.z + (delta.x * -1 * Sensitivity);

                    Debug.Log("Left Side Value - x:" + cameraX);
                }
                else if (transform.eulerAngles.y > -170 && transform.eulerAngles.y < 180)
                {
                    Debug.Log("Front Side Values - x:" + cameraX + " z:" + cameraZ);
                    x = lookAtPos.x + (delta.x * -1 * Sensitivity);
                }
                else if (transform.eulerAngles.y > 290 && transform.eulerAngles.y < 360)
                {
                    x = lookAtPos.x + (delta.x * -1 * Sensitivity);
                    Debug.Log("Back Side - x:" + cameraX + " z:" + cameraZ);
                }
                else if (transform.eulerAngles.y > 1 && transform.eulerAngles.y < 300)
                {
                    z = lookAtPos.z + (delta.x * Sensitivity);
                    Debug.Log("Right Side - x:" + cameraX);
                }

                // Upward finger motion lowers the look point: delta.y 8 at Sensitivity 0.25 drops
                // it by 2.
                y = y - (delta.y * Sensitivity);
                lookAtPos = new Vector3(x, y, z);

                //DisableEyeUI
                GameObject canvas = GameObject.Find("Canvas");

                if (canvas != null)
                {
                    // Calls btnEye_click only on the first pan frame while the canvas reports
                    // uiVisible; normalMovement is cleared just below, so later frames of the same
                    // pan skip it.
                    if (normalMovement)
                    {
                        Events events = canvas.GetComponent<Events>();

                        if (events.uiVisible)
                        {
                            events.btnEye_click();
                        }
                    }
                }

                normalMovement = false;
            }
        }
    }

    private void OnFingerUp(LeanFinger finger)
    {
        // Lifting any finger ends an active pan and re-enables orbiting, though LateUpdate clears
        // normalMovement again while the countdown is still running.
        if (panOn == true)
        {
            panOn = false;
            normalMovement = true;
        }
    }

    private void OnSoloDrag(Vector2 delta)
    {
        if (normalMovement)
        {
            // The absolute value keeps a negative Sensitivity turning the camera the same way.
            // Example: delta (8, 4) at 0.25 adds 2 to Yaw and takes 1 from Pitch.
            float sensitvityAbs = Sensitivity;

            if (sensitvityAbs < 0)
            {
                sensitvityAbs = sensitvityAbs * -1;
            }

            Yaw += delta.x * sensitvityAbs;
            Pitch = Mathf.Clamp(
                Pitch - delta.y * sensitvityAbs,
                Y_ANGLE_MIN,
                Y_ANGLE_MAX);
        }
    }

    protected virtual void LateUpdate()
    {
        // Nothing moves while a finger is on LeanTouch GUI, so pressing buttons does not swing the
        // camera.
        if (LeanTouch.GuiInUse == false)
        {
            if (startTimer == true)
            {
                // Counts down by the frame's time, so the timer runs in seconds at any frame rate.
                this.timerTimeLeft -= Time.deltaTime;

                if (normalMovement)
                {
                    normalMovement = false;
                }
            }

            // Mathf.Round ends the lock once under half a second remains: with timerTime 5, about
            // 4.5 seconds after the last reset. Orbiting resumes here only when no pan is active,
            // and the countdown is refilled for the next lock.
            if (startTimer == true && Mathf.Round(this.timerTimeLeft) <= 0.0f)
            {
                startTimer = false;

                if (panOn == false)
                {
                    normalMovement = true;
                }


                this.timerTimeLeft = this.timerTime;
            }

            boatCameraDistance();

            // An Euler x of -Pitch tilts the offset (0, 0, Distance) upward for positive Pitch:
            // Pitch 90 puts the camera straight above lookAtPos, Pitch 0 level with it.
            Quaternion rotation = Quaternion.Euler(Pitch * -1, Yaw, 0.0f);
            Vector3 position = new Vector3(0.0f, 0.0f, Distance);

            if (normalMovement)
            {
                transform.position = Vector3.SmoothDamp(transform.position, lookAtPos + rotation * position, ref velocity, smoothTime);
            }
            else
            {
                transform.position = lookAtPos + rotation * position;
            }

            // The second damping pass uses a smooth time 0.5 shorter while orbiting is locked;
            // both passes share the same velocity.
            float currentSmoothTime = smoothTime;
            if (normalMovement == false)
            {
                currentSmoothTime -= 0.5f;
            }

            transform.position = Vector3.SmoothDamp(transform.position, lookAtPos + rotation * position, ref velocity, currentSmoothTime);

            // Aiming after the position is set makes the view use this frame's position.
            transform.LookAt(lookAtPos);
        }
    }

    /// <summary>
    /// Measures from the object named "21-obj" to this camera, giving 0 when no such object exists.
    /// </summary>
    private float boatCameraDistance()
    {
        float distance = 0f;
        GameObject boatGameObject = GameObject.Find("21-obj");

        if (boatGameObject)
        {
            distance = Vector3.Distance(boatGameObject.transform.position, transform.position);
        }

        return distance;
    }
}
