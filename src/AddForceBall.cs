/*
 * Counts Fire1 presses to run a three-step shot. While flag is 2, value oscillates between 0 and
 * maxValue. The third press pushes the rigidbody forward by value times speed and plays the first
 * AudioSource. Touching a wall-tagged object stops that sound in every later frame.
 */
using UnityEngine;

public class AddForceBall : MonoBehaviour {

    public float speed = 20.0f;
    public float maxValue = 1.0f;
    public float changeSpeed = 1.0f;
    public Rigidbody rb;
    public float value;
    public int flag;
    AudioSource[] sources;

    int colflag = 0;
	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
        sources = gameObject.GetComponents<AudioSource>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(Input.GetButtonDown("Fire1"))
        {
            flag++;

            if(flag==3)
            {
                rb.AddForce(transform.forward*value*speed);
                sources[0].Play();
            }
        }
        if(flag==2)
        {
            value = Mathf.PingPong(Time.time * changeSpeed, maxValue);
        }

        if(colflag==1)
        {
            sources[0].Stop();
        }
	}


    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.CompareTag("wall"))
        {
            colflag = 1;
        }
    }
    
}
