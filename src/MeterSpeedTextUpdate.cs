using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows BowlingBall.MeterSpeed and rewrites the text only when the value changes.
/// </summary>
public class MeterSpeedTextUpdate : MonoBehaviour {

    Text this_text;
    int oldNum;

	// Use this for initialization
	void Start () {
        this_text = GetComponent<Text>();
        this_text.text = BowlingBall.MeterSpeed.ToString();
        oldNum = BowlingBall.MeterSpeed;
	}
	
	// Update is called once per frame
	void Update () {

        if(oldNum != BowlingBall.MeterSpeed)
        {
            oldNum = BowlingBall.MeterSpeed;
            this_text.text = oldNum.ToString();
        }
	}
}
