/*
 * Drives a ball through a push sequence. Before any press it sways about the y axis. The first
 * press stops it and starts a power value oscillating. The second press launches it forward with
 * that value. Presses are read in Update and consumed in FixedUpdate, where all movement happens.
 * Falling below DELETE_Y_POS or passing DELETE_Z_POS reloads the current scene.
 */
using UnityEngine;

public class BallControl : MonoBehaviour
{

    public float speed = 20.0f;
    public float maxValue = 1.0f;
    public float changeSpeed = 1.0f;
    public Rigidbody rb;
    public float value;
    float value1;
    public int pushflag;
    bool pushed;
    AudioSource[] sources;

    // Use this for initialization

    int colflag = 0;

    public float time;
    int rotflag = 0;

    public float DELETE_Y_POS = -3.0f;
    public float DELETE_Z_POS = 30.0f;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        sources = gameObject.GetComponents<AudioSource>();
    }

    void Update()
    {
        // The press is kept for the next physics step, which may not run in every frame.
        if (Input.GetButtonDown("Fire1"))
        {
            pushed = true;
        }
    }

    void FixedUpdate()
    {
        if (pushed)
        {
            pushed = false;
            pushflag++;
            
            if(pushflag==1)
            {
                // Only linear velocity is cleared; angular velocity is left as it is.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            if (pushflag == 2)
            {
                rb.AddForce(transform.forward * value1 * speed);
                sources[0].Play();
            }
        }
        
        if(pushflag==0)
        {
            //解説のためにボールを左右に動かす．pushflagが0の時のみ．
            if (rotflag == 0)
            {
                value += 0.1f;

                transform.Rotate(new Vector3(0, 1, 0) * Time.deltaTime*10);
            }
            else if (rotflag == 1)
            {
                value -= 0.1f;

                transform.Rotate(new Vector3(0, -1, 0) * Time.deltaTime*10);
                
            }
            // value climbs by 0.1 per physics step to 10 and then falls back to 0, so each sweep
            // lasts about 100 steps.
            if (value >= 10)
            {
                rotflag = 1;
            }
            else if (value <= 0)
            {
                rotflag = 0;
            }
        }

        if (pushflag == 1)
        {
            // value1 freezes at its last value once pushflag reaches 2, and that frozen value sets
            // both the launch force and the spin rate.
            value1 = Mathf.PingPong(Time.time * changeSpeed, maxValue);
        }

        if (transform.position.y < DELETE_Y_POS)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
        if (transform.position.z > DELETE_Z_POS)
        {
            Application.LoadLevel(Application.loadedLevel);
        }

        if (colflag == 1)
        {
            sources[0].Stop();
        }

        if (pushflag >= 2)
        {
            // After launch the ball spins about its x axis at value1 degrees per second.
            transform.Rotate(new Vector3(value1, 0, 0) * Time.deltaTime);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("wall"))
        {
            colflag = 1;
        }
    }
}
