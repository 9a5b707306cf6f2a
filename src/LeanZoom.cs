/*
 * Zooms the main camera by changing its field of view, from a two-finger pinch or the mouse wheel,
 * and nudges the sibling LeanOrbitCamera's Sensitivity so a wider view orbits faster and a
 * narrower one slower. A pinch also starts LeanOrbitCamera's shared countdown, locking orbiting
 * for a while. It also keeps the most recently pressed finger in a static field and raises static
 * swipe events carrying a screen-space movement amount.
 */
using UnityEngine;
using Lean.Touch;

public class LeanZoom : MonoBehaviour
{

    public float maxZoom;
    public float minZoom;

    public float SensitivyIncreaseDecrease = 0.0000001f;
    private float _xMovement;
    private float _yMovement;

    /// <summary>
    /// Static, so every LeanZoom instance shares one dragging finger; OnFingerDown overwrites it
    /// with each new finger.
    /// </summary>
    static LeanFinger draggingFinger;
    static LeanFinger intailFinger;

    public static event XAxisTouch RightLeftSwipe;
    public static event YAxisTouch UpDownSwipe;

    private static void OnXAxisTouchRotation(bool increment)
    {
        // Copying the event to a local first means a subscriber removed between the null check and
        // the call cannot lead to calling null.
        XAxisTouch call = RightLeftSwipe;

        if (call != null)
        {
            call(increment, getTouchMovementAmount(false));
        }
    }

    private static void OnYAxisTouchRotation(bool increment)
    {
        YAxisTouch call = UpDownSwipe;

        if (call != null)
        {
            call(increment, getTouchMovementAmount(false));
        }
    }

    protected virtual void OnEnable()
    {
        // Hook into the LeanTouch events
        LeanTouch.OnFingerDown += OnFingerDown;
        LeanTouch.OnFingerUp += OnFingerUp;
        LeanTouch.OnPinch += OnPinch;
    }

    protected virtual void OnDisable()
    {
        // Unhook the LeanTouch events
        LeanTouch.OnFingerDown -= OnFingerDown;
        LeanTouch.OnFingerUp -= OnFingerUp;
        LeanTouch.OnPinch -= OnPinch;
    }

    private void OnFingerUp(LeanFinger finger)
    {
        // Stop dragging the active finger?
        if (finger == draggingFinger)
        {
            draggingFinger = null;
        }
    }

    private void OnFingerDown(LeanFinger finger)
    {
        // Store the dragging finger
        draggingFinger = finger;
    }

    private void OnPinch(float scale)
    {
        Debug.Log(scale);
        // Only exactly two fingers zoom, so three-finger pans in LeanOrbitCamera do not change the
        // view.
        if (LeanTouch.Fingers.Count == 2)
        {
            LeanOrbitCamera.startTimer = true;
            // Make sure it's be dragged by another finger
            draggingFinger = null;

            // A scale of at most 1 widens the view by the scale value itself, e.g. 0.98 adds 0.98
            // degrees; a scale above 1, e.g. 1.02, takes away 1.02 degrees.
            if (scale <= 1 && Camera.main.fieldOfView < maxZoom)
            {
                Camera.main.fieldOfView += scale;
                increaseLeanSensitivity();
            }
            else if(scale > 1 && Camera.main.fieldOfView > minZoom)
            {
                Camera.main.fieldOfView -= scale;
                decreaseLeanSensitivity();
            }

        }
    }

    void Update()
    {
        var scroll = Input.GetAxis("Mouse ScrollWheel");

        if (scroll < 0)
        {
            Debug.Log("Zoomed out");
            if (scroll <= minZoom && Camera.main.fieldOfView < maxZoom)
            {
                // scroll is negative here, so subtracting it widens the view. For example, -0.1
                // adds 0.5 degrees.
                Camera.main.fieldOfView -= scroll * 5;
                increaseLeanSensitivity();
            }
        }
        else if (scroll > 0)
        {
            Debug.Log("Zoomed in");
            if (Camera.main.fieldOfView > minZoom)
            {
                // Scrolling forward narrows the view: a scroll of 0.1 takes away 0.5 degrees.
                Camera.main.fieldOfView -= scroll * 5;
                decreaseLeanSensitivity();
            }
        }
    }

    /// <summary>
    /// Returns the pixel distance on the chosen axis between the dragging finger's latest screen
    /// position and intailFinger's start position, or 0 when either finger is null.
    /// </summary>
    private static float getTouchMovementAmount(bool x)
    {
        float movment = 0;
        if (draggingFinger != null && intailFinger != null)
        {
            if (x)
            {
                movment = draggingFinger.LastScreenPosition.x- intailFinger.StartScreenPosition.x;
            }else
            {
                movment = draggingFinger.LastScreenPosition.y- intailFinger.StartScreenPosition.y;
            }
        }

       return movment;
    }

    /// <summary>
    /// Raises the orbit Sensitivity by one SensitivyIncreaseDecrease step only while it is under
    /// 0.25, returning the new value, or 0 when nothing changed or no LeanOrbitCamera sits on the
    /// same GameObject. With the default step of 0.0000001 each call changes it very little.
    /// </summary>
    private float increaseLeanSensitivity()
    {
        float sensitvity = 0f;

        LeanOrbitCamera orbitCamera = this.GetComponent<LeanOrbitCamera>();

        if (orbitCamera != null)
        {
            if(orbitCamera.Sensitivity < 0.25)
            {
                orbitCamera.Sensitivity += this.SensitivyIncreaseDecrease;
                sensitvity = orbitCamera.Sensitivity;
            }
        }
        else
            Debug.LogWarning("LeanOrbit Zoom is not finding LeanOrbitCamera inside the attached Camera");

        return sensitvity;
    }

    /// <summary>
    /// Mirrors increaseLeanSensitivity with a floor: Sensitivity drops by one step only while it is
    /// above 0.009.
    /// </summary>
    private float decreaseLeanSensitivity()
    {
        float sensitvity = 0f;

        LeanOrbitCamera orbitCamera = this.GetComponent<LeanOrbitCamera>();
 
        if (orbitCamera != null)
        {
            if (orbitCamera.Sensitivity > 0.009f)
            {
                orbitCamera.Sensitivity -= this.SensitivyIncreaseDecrease;
                sensitvity = orbitCamera.Sensitivity;
            }
        }
        else
            Debug.LogWarning("LeanOrbit Zoom is not finding LeanOrbitCamera inside the attached Camera");

        return sensitvity;
    }
}
