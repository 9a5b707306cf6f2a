/*
 * Makes a coin collectable: when an object named "BoatContaner" enters its trigger, a point is
 * added and the coin is deactivated, so it cannot score again.
 */
using UnityEngine;

public class TakeCoin : MonoBehaviour {
    public AudioClip coinSound;
    private AudioSource clip;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        GameObject boatCol = other.gameObject;
        if (boatCol != null)
        {
            if (boatCol.name == "BoatContaner")
            {
                ScoreController.increasePoint();
                this.gameObject.SetActive(false);
            }
        }
    }
}
