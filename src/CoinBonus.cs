/*
 * When a Coin-tagged object hits this one, destroys it and spawns three to seven prefab copies at
 * height 7, scattered randomly along x.
 */
using UnityEngine;

public class CoinBonus : MonoBehaviour
{

    public Transform prefab;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Coin"))
        {
            Destroy(other.gameObject);

            for (int i = 0, count = Random.Range(3, 8); i < count; i++)
            {
                Instantiate(prefab, new Vector3(Random.Range(-3f, 3.5f), 7, 0), Quaternion.identity);
            }

        }
    }

}
