/*
 * Gives the same mouse-driven orbit as the plain orbit camera: while the left button or one touch
 * is held, mouse-axis motion turns yaw and pitch, and LateUpdate sets the camera 550 units from
 * lookAt and points it there. Start must run first, since it sets camTransform to this object's
 * transform.
 */
using UnityEngine;

public class OrbitCameraTouch : MonoBehaviour
{
    private const float Y_ANGLE_MIN = -20.0f;
    private const float Y_ANGLE_MAX = 50.0f;

    public GameObject lookAt;
    public Transform camTransform;

    private Camera cam;
    private float distance = 550.0f;
    private float currentX = 0.0f;
    private float currentY = 0.0f;
    private float sensitivityX = 10.0f;
    private float sensitivityY = 4.0f;
    private float lastKnownX = 0.0f;
    private float lastKnownY = 0.0f;
    private Transform originalTransform;
    private float maxTrailingDistance = 2.0f;
    bool dragging = false;
    public float drag = 0.95f;
    public float offset = 5.0f;


    void Start()
    {
        print(transform.position);
        print(lookAt.transform.position);
        originalTransform = lookAt.transform;
        camTransform = transform;
        cam = Camera.main;
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            if (Input.touchCount <= 1)
            {
                dragging = true;
                // Axis motion is scaled by 10 for yaw and 4 for pitch, so a Mouse X reading of 0.5
                // turns the view 5 degrees.
                currentX += Input.GetAxis("Mouse X") * sensitivityX;
                currentY += Input.GetAxis("Mouse Y") * sensitivityY;

                currentY = Mathf.Clamp(currentY, Y_ANGLE_MIN, Y_ANGLE_MAX);
            }
        }
        else
        {
            dragging = false;
        }
    }

    void LateUpdate()
    {
        // Outside a drag the camera is left where it was, even if lookAt moves.
        if (dragging)
        {
            Vector3 dir = new Vector3(0.0f, 0.0f, -distance);
            Quaternion rotation = Quaternion.Euler(currentY, currentX, 0);
            camTransform.position = lookAt.transform.position + rotation * dir;
            camTransform.LookAt(lookAt.transform.position);
        }
    }
}
