using UnityEngine;

public class BoatCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        // Matches the exact GameObject name "islands", not a tag, so renaming that object stops
        // losses.
        if (other.gameObject.name == "islands")
        {
            ScoreController.gameLost();
        }
    }
}
