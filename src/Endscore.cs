/*
 * Shows the final result on this object's Text and sends one Analytics custom event named "ok"
 * with the finish time, mode and total. Challenge mode also reports the last cleared round. A
 * second Fire1 press in this scene loads scene 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class Endscore : MonoBehaviour {

    int push ;
	// Use this for initialization
	void Start () {
        if (BowlingBall.challengeFlag)
        {
            // End advances gamecount for the failed round too, so gamecount-1 is the last cleared
            // round; failing the third round from a count of 0 shows round 2.
            GetComponent<Text>().text
                = "ラウンド" + (BowlingBall.gamecount-1)
                + "までクリア！" + "\n" + " 合計スコア: " + PinScore.totalpinscore;
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("GameEndTime", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            dic.Add("Mode", "Challenge");
            dic.Add("Round", BowlingBall.gamecount - 1);
            dic.Add("TotalScore", PinScore.totalpinscore);

            Analytics.CustomEvent("ok", dic);
        }
        else
        {
            GetComponent<Text>().text
                = "スコア：" + PinScore.totalpinscore.ToString("f0");

            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("GameEndTime", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            dic.Add("Mode", "Normal");
            dic.Add("TotalScore", PinScore.totalpinscore);

            Analytics.CustomEvent("ok", dic);
        }

        push = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetButtonDown("Fire1"))
        {
            push++;
            if(push>1)
            {
                Application.LoadLevel(0);
            }
        }
    }
}
