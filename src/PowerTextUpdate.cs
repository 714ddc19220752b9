/*
 * Mirrors BowlingBall.PowerGageNum in this object's Text, rewriting the string only in frames
 * where the value differs from the last one shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerTextUpdate : MonoBehaviour
{
    int oldPower;
    Text thisText;

	// Use this for initialization
	void Start ()
    {
        oldPower = BowlingBall.PowerGageNum;
        thisText = this.GetComponent<Text>();
        thisText.text = BowlingBall.PowerGageNum.ToString();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (oldPower != BowlingBall.PowerGageNum)
        {
            thisText.text = BowlingBall.PowerGageNum.ToString();
            oldPower = BowlingBall.PowerGageNum; 
        }
    }
}
