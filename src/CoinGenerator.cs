/*
 * Scatters NumberOfCoins copies of the "Coin" prefab from Resources once at start, each at a
 * random x and z inside a fixed rectangle, keeping the prefab's own height.
 */
using UnityEngine;

public class CoinGenerator : MonoBehaviour
{
    public int NumberOfCoins = 350;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < NumberOfCoins; i++)
        {
            GameObject coin = (GameObject) Instantiate(Resources.Load("Coin"));
            var position = coin.transform.position;
            coin.transform.position = new Vector3(Random.Range(-200f, 500f), position.y, Random.Range(-200f, 600f));
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
