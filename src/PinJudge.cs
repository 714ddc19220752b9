/*
 * Detects when a pin moves vertically away from where it started and, on the first such move only,
 * plays a sound and increments the shared static PinScore.pinscore. Start records the start
 * position and picks a mode from the loaded scene index.
 */
using UnityEngine;

public class PinJudge : MonoBehaviour {

    private bool pinflag = false;

    public AudioClip AudioClip;
    private AudioSource audioSource;

    private Vector3 sPos;

    public static bool isChallengeClear;

    int mode;

    private void Awake()
    {
        isChallengeClear = false;
    }

    // Use this for initialization
    void Start () {

        this.pinflag = false;
        this.audioSource = GetComponent<AudioSource>();

        // Start height is captured once; every later frame compares against it.
        sPos = transform.position;

        if (Application.loadedLevel == 1)
        {
            mode = 0;
        }
        else
        {
            mode = 1;
        }
	
	}
	
	// Update is called once per frame
	void Update () {

        if (mode == 0)
        {
            // With a start y of 0.5, a pin at 0.505 is not counted, but one at 0.49 is.
            if (transform.position.y <= sPos.y - 0.01f || transform.position.y >= sPos.y + 0.01f)
            {
                if (!pinflag)
                {
                    this.audioSource.PlayOneShot(AudioClip);
                    PinScore.pinscore++;
                    // Each pin adds to the score at most once.
                    pinflag = true;
                }
            }
        }
        else
        {
            // Exact comparison, so any vertical jitter counts as a hit.
            if (transform.position.y != sPos.y && !pinflag)
            {
                this.audioSource.PlayOneShot(AudioClip);
                PinScore.pinscore++;
                pinflag = true;
            }
        }


    }
}
