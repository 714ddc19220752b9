using UnityEngine;
using UnityEngine.UI;

public class PinScore : MonoBehaviour
{

    public static int pinscore;
    public static int totalpinscore;

    private Text scoreText;

    // Use this for initialization
    void Start()
    {

        this.scoreText = GetComponent<Text>();
        // The static count is reset on scene start, since it would otherwise carry over between
        // scenes.
        pinscore = 0;
        this.scoreText.text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
        // A single hit shows nothing; the text appears from two hits on.
        if (pinscore > 1)
        {
            this.scoreText.text = pinscore + "HIT!";

        }

    }
}
