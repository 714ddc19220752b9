using UnityEngine;

public class CoinDropCount : MonoBehaviour
{
    int dropcount;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Counts and removes every coin that reaches this object; its label is drawn 15 px below
    /// CoinDrop's.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Coin"))
        {
            dropcount++;
            Destroy(other.gameObject);
        }
    }

    void OnGUI()
    {
        GUI.color = Color.black;
        GUI.Label(new Rect(580, 75, 300, 500), "獲得コイン" + dropcount + "枚");
    }

}
