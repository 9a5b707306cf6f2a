using UnityEngine;

//NOTE: This component should be attached to a GameObject with a Collider component.
//The LayerMask setting selects which layers the raycast can hit.
//While a finger that went down on this GameObject is held, its screen movement is printed.
public class SimpleDrag : MonoBehaviour
{
    [Tooltip("This stores the layers we want the raycast to hit (make sure this GameObject's layer is included!)")]
    public LayerMask LayerMask = Physics.DefaultRaycastLayers;

    // Private variables
    Lean.Touch.LeanFinger draggingFinger;

    protected virtual void OnEnable()
    {
        // Hook into the LeanTouch events
        Lean.Touch.LeanTouch.OnFingerDown += OnFingerDown;
        Lean.Touch.LeanTouch.OnFingerUp += OnFingerUp;
    }

    protected virtual void OnDisable()
    {
        // Unhook the LeanTouch events
        Lean.Touch.LeanTouch.OnFingerDown -= OnFingerDown;
        Lean.Touch.LeanTouch.OnFingerUp -= OnFingerUp;
    }

    protected virtual void LateUpdate()
    {
        // Do we have a dragging finger?
        if (draggingFinger != null)
        {
            // Prints the finger's per-frame screen delta for as long as it is held.
            print(draggingFinger.DeltaScreenPosition);
        }
    }

    public void OnFingerDown(Lean.Touch.LeanFinger finger)
    {
        // Raycast information
        var ray = finger.GetRay(null);
        var hit = default(RaycastHit);

        // Was this finger pressed down on us?
        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, LayerMask))
        {
            // Was it this GameObject?
            if (hit.collider.gameObject == gameObject)
            {
                draggingFinger = finger;
            }
        }
    }

    public void OnFingerUp(Lean.Touch.LeanFinger finger)
    {
        // Stop dragging the active finger?
        if (finger == draggingFinger)
        {
            draggingFinger = null;
        }
    }
}
