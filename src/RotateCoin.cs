using UnityEngine;

public class RotateCoin : MonoBehaviour {
    public float roationSpeed = 50f;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // Uses the fixed timestep inside Update, so the spin scales with frame rate. For example,
        // 50 × 0.02 = 1 degree per frame.
        transform.Rotate(new Vector3(0, 0, roationSpeed * Time.fixedDeltaTime));
	}
}
