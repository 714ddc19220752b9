using UnityEngine;

public class meteoRot : MonoBehaviour {

    int rotx;
    int roty;
    int rotz;

	// Use this for initialization
	void Start () {
        // The integer Range excludes the max, so each axis spins at -10 to 9 degrees per second.
        rotx = Random.Range(-10, 10);
        roty = Random.Range(-10, 10);
        rotz = Random.Range(-10, 10);
    }
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(new Vector3(rotx, roty, rotz) * Time.deltaTime);
    }
}
