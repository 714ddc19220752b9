/*
 * Moves the object back and forth between StartPos and EndPos at constant speed, each leg lasting
 * time seconds. The first Fire1 press stops the shuttle for good and clears the rigidbody's
 * velocities.
 */
using UnityEngine;

public class BallMove : MonoBehaviour {

    public Vector3 StartPos;
    public Vector3 EndPos;
    public float time;

    Vector3 deltaPos;
    float elapsedTime;

    int flag=0;
    bool bStartToEnd = true;
    // Use this for initialization
    void Start () {
        transform.position = StartPos;
        // deltaPos is a velocity per second, so time must be positive; zero would give infinite
        // components.
        deltaPos = (EndPos - StartPos) / time;
        elapsedTime = 0f;

    }
	
	// Update is called once per frame
	void Update () {
        if(flag==0)
        {
            transform.position = transform.position + deltaPos * Time.deltaTime;
            elapsedTime += Time.deltaTime;

            if (elapsedTime > time && flag == 0)
            {
                if (bStartToEnd)
                {
                    deltaPos = (StartPos - EndPos) / time;
                    // Snapping to the endpoint discards the last frame's overshoot before the
                    // direction reverses.
                    transform.position = EndPos;

                }
                else
                {
                    deltaPos = (EndPos - StartPos) / time;
                    transform.position = StartPos;

                }
                bStartToEnd = !bStartToEnd;
                elapsedTime = 0f;
            }

        }
        if (Input.GetButtonDown("Fire1"))
        {
            flag++;
            if (flag == 1)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            }
        }
        
        
        
	}
}
