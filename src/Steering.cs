/*
 * Drives an on-screen steering wheel and a throttle slider from touch input. A finger that goes
 * down on the GUI object named "steeringCenter", or is picked by activcateSteering, turns the
 * wheel tagged "steering" as it drags; once released, Update turns the wheel back to rest. endDrag
 * makes Update spring the slider back to 0. Static getHorizontalMovement and getSliderMovment let
 * other scripts read wheel and slider without a reference, so Start must have run on an instance
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean.Touch;
using System.Linq;

public class Steering : MonoBehaviour
{
    public float smoothTime = 0.3f;
    private Vector3 velocity = Vector3.zero;
    private Vector3 velocity2 = Vector3.zero;
    public GameObject Slider;
    private Transform target;

    bool restartSlider;

    // This stores the layers we want the raycast to hit (make sure this GameObject's layer is included!)
    [Tooltip("This stores the layers we want the raycast to hit (make sure this GameObject's layer is included!)")]
    public LayerMask LayerMask = Physics.DefaultRaycastLayers;

    // Private variables
    static LeanFinger draggingFinger;
    /// <summary>
    /// Static, like draggingFinger, so the static getters work; every Steering instance shares the
    /// same wheel and finger.
    /// </summary>
    static GameObject steering;
    SteeringDirection steeringDir;
    GearBoxDirection gbDir;

    public float returnSmoothTime;

    protected virtual void OnDrag(Vector2 value)
    {
        // Only the finger last in LeanTouch.Fingers may turn the wheel, so while another finger
        // follows the wheel finger in that list the wheel does not move.
        LeanFinger highestFinger = LeanTouch.Fingers.Last();

        if (steering && draggingFinger != null)
        {
            if (highestFinger == draggingFinger)
            {
                Debug.Log(value);

                steering.transform.Rotate(0, 0, combineTouch(value));

                // The wheel's side recorded here decides which way Update turns the wheel back.
                if (steering.transform.rotation.z > 0)
                {
                    steeringDir = SteeringDirection.Left;
                }
                else
                {
                    steeringDir = SteeringDirection.Right;
                }
            }
        }
    }

    /// <summary>
    /// Horizontal and vertical drag add together: a delta of (3, 2) at 0.02 seconds per frame gives
    /// 5 × 0.02 × 20 = 2 degrees.
    /// </summary>
    protected float combineTouch(Vector2 value)
    {
        float angle = 0;

        if (value.x != 0 || value.y != 0)
        {
            int speedMutiplyer = 20;
            angle = (value.x + value.y) * Time.deltaTime * speedMutiplyer;
        }

        return angle;
    }

    /// <summary>
    /// Returns the z component of the wheel's rotation quaternion, not an angle: a wheel turned 30
    /// degrees gives sin(15°), about 0.26. It reads 0 whenever no finger holds the wheel, even
    /// while the wheel is still turning back.
    /// </summary>
    public static float getHorizontalMovement()
    {
        float movement = 0;

        if (steering != null && draggingFinger != null)
        {
            movement = steering.transform.rotation.z;
        }

        return movement;
    }

    protected virtual void OnEnable()
    {
        // Hook into the LeanTouch events
        LeanTouch.OnDrag += OnDrag;
        LeanTouch.OnFingerUp += OnFingerUp;
        LeanTouch.OnFingerDown += OnFingerDown;
    }

    protected virtual void OnDisable()
    {
        // Unhook the LeanTouch events
        LeanTouch.OnDrag -= OnDrag;
        LeanTouch.OnFingerUp -= OnFingerUp;
        LeanTouch.OnFingerDown -= OnFingerDown;
    }

    protected virtual void OnFingerUp(LeanFinger finger)
    {
        // Any finger lifting clears steeringActive while the wheel is held, but only the wheel's
        // own finger releases it.
        if (draggingFinger != null)
        {
            steeringActive = false;
            if (finger == draggingFinger)
            {
                draggingFinger = null;
            }
        }
    }

    /// <summary>
    /// Records which side of 0 the slider was left on so Update knows which way to move it back.
    /// </summary>
    public void endDrag()
    {
        restartSlider = true;
        if (getSliderValue() > 0.0f)
        {
            gbDir = GearBoxDirection.Up;
        }
        else if (getSliderValue() < 0.0f)
        {
            gbDir = GearBoxDirection.Down;
        }
    }

    protected virtual void OnFingerDown(LeanFinger finger)
    {
        var info = LeanTouch.RaycastGui(finger.ScreenPosition);

        if (info.isValid)
        {
            if (info.gameObject.name == "steeringCenter")
            {
                // Store the finger
                draggingFinger = finger;
            }
        }
    }

    private static bool steeringActive = false;

    /// <summary>
    /// Static so that getSliderMovment can read the throttle without an instance.
    /// </summary>
    static Steering throttle;

    public static float getSliderMovment()
    {
        float gear = 0;
        if (throttle)
        {
            gear = throttle.getSliderValue();
        }
        return gear;
    }

    void Start()
    {
        target = transform;
        // The last Steering to start becomes the one getSliderMovment reads.
        throttle = this;
        steering = GameObject.FindGameObjectWithTag("steering");
    }

    void Update()
    {
        if (steering != null)
        {
            // The return runs only while no finger holds the wheel. It turns 60 degrees per second
            // toward rest, about 1 degree a frame at 60 fps, and snaps to identity once the
            // quaternion z has reached the other side, so the wheel settles exactly at 0.
            if (steering.transform.eulerAngles.z != 0 && draggingFinger == null)
            {
                float targetRotation = steering.transform.rotation.z;

                int speed = 60;

                if (steeringDir == SteeringDirection.Left)
                {
                    if (targetRotation > 0)
                    {
                        steering.transform.Rotate(new Vector3(0, 0, speed * -Time.deltaTime));
                    }
                    else
                    {
                        steering.transform.rotation = Quaternion.identity;
                    }
                }
                else
                {
                    if (targetRotation < 0)
                    {
                        steering.transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
                    }
                    else
                    {
                        steering.transform.rotation = Quaternion.identity;
                    }
                }
            }
        }

        float currentGearAmount = getSliderValue();

        // Moves the slider toward 0 at 2 units per second and clamps it to 0 if it passes; from 1
        // this takes half a second. restartSlider is cleared only once the value is exactly 0.
        if (currentGearAmount != 0 && restartSlider)
        {
            if (gbDir == GearBoxDirection.Up)
            {
                Slider.GetComponent<Slider>().value -= Time.deltaTime * 2;

                if (getSliderValue() < 0.0f)
                {
                    Slider.GetComponent<Slider>().value = 0.0f;
                }
            }
            else if (gbDir == GearBoxDirection.Down)
            {
                Slider.GetComponent<Slider>().value += Time.deltaTime * 2;


                if (getSliderValue() > 0.0f)
                {
                    Slider.GetComponent<Slider>().value = 0.0f;
                }
            }

        }
        else if (currentGearAmount == 0 && restartSlider)
        {
            restartSlider = false;
        }
    }

    /// <summary>
    /// Walks up the parent chain recursively: true when target is this transform or lies anywhere
    /// beneath it, false once a null parent is reached.
    /// </summary>
    private bool IsChildOf(Transform target)
    {
        if (target != null)
        {
            if (target == transform) return true;
            return IsChildOf(target.parent);

        }

        return false;
    }

    /// <summary>
    /// Returns 0 when no Slider object is set or it has no Slider component, which also makes
    /// Update's slider return do nothing.
    /// </summary>
    private float getSliderValue()
    {
        if (Slider)
        {
            Slider slider = Slider.GetComponent<Slider>();

            if(slider)
            return slider.value;
        }

        return 0.0f;
    }

    /// <summary>
    /// Takes the youngest finger that is on the left half of the screen, over GUI and still active,
    /// since OrderBy Age puts the newest first and the loop stops after one; if none matches,
    /// draggingFinger keeps its old value.
    /// </summary>
    public void activcateSteering()
    {
        steeringActive = true;
        // Loop through all fingers, ordered by their age
        foreach (var finger in LeanTouch.Fingers.OrderBy(f => f.Age).Where(
            f => f.ScreenPosition.x <= Screen.width / 2 && f.IsOverGui && f.IsActive))
        {
            draggingFinger = finger;
            break;
        }
    }
}
