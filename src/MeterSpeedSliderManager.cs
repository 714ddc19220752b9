/*
 * Lets the arrow keys change the shared BowlingBall.MeterSpeed within 1 to 10 and shows the value
 * by scaling this object's height to MeterSpeed tenths of its starting height.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MeterSpeedSliderManager : MonoBehaviour
{


    Vector3 defaultScale;

    // Use this for initialization
    void Start()
    {
        defaultScale = this.transform.localScale;
        Vector3 scale = defaultScale;
        // For example, a starting height of 2 at speed 4 gives 0.8.
        scale.y = defaultScale.y * BowlingBall.MeterSpeed / 10;
        transform.localScale = scale;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.DownArrow) && BowlingBall.MeterSpeed > 1)
        {
            BowlingBall.MeterSpeed--;
            MeterChanged();
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow) && BowlingBall.MeterSpeed < 10)
        {
            BowlingBall.MeterSpeed++;
            MeterChanged();
        }
    }

    void MeterChanged()
    {
        Vector3 scale = transform.localScale;
        scale.y = defaultScale.y * BowlingBall.MeterSpeed / 10;
        transform.localScale = scale;
    }
}
