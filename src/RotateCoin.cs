using UnityEngine;

public class RotateCoin : MonoBehaviour {
    public float roationSpeed = 50f;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // Turns by the frame's time, so roationSpeed is degrees per second at any frame rate.
        transform.Rotate(new Vector3(0, 0, roationSpeed * Time.deltaTime));
	}
}
