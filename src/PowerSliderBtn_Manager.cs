/*
 * Button handlers that step the shared BowlingBall.PowerGageNum up or down within 0 to 10 and pass
 * the new value to the ScaleChange gauge on pingpongmove.
 */
using UnityEngine;

public class PowerSliderBtn_Manager : MonoBehaviour
{
    public GameObject pingpongmove;
    ScaleChange _scaleChange;

    // Use this for initialization
    void Start()
    {
        _scaleChange = pingpongmove.GetComponent<ScaleChange>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Pushed_UpBtn()
    {
        // At a limit the press does nothing and the gauge keeps its value.
        if (BowlingBall.PowerGageNum < 10)
        {
            BowlingBall.PowerGageNum++;
            _scaleChange.value = BowlingBall.PowerGageNum;
        }
    }

    public void Pushed_DownBtn()
    {
        if (BowlingBall.PowerGageNum > 0)
        {
            BowlingBall.PowerGageNum--;
            _scaleChange.value = BowlingBall.PowerGageNum;
        }
    }
}
