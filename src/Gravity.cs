using UnityEngine;

public class Gravity : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Physics.gravity is global, so this affects every rigidbody, including after this object
        // is gone.
        Physics.gravity = new Vector3(0, -9.81f, 0);


    }

    // Update is called once per frame
    void Update()
    {

    }
}
