using UnityEngine;

/// <summary>
/// Sets PinJudge.isChallengeClear once this pin drops 0.01 below its start height.
/// </summary>
public class ChallengePinScript : MonoBehaviour {

    bool flag;
    Vector3 sPos;
	// Use this for initialization
	void Start () {
        // This resets on every scene load, so each round must topple a pin again.
        PinJudge.isChallengeClear = false;
        flag = false;
        sPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.position.y <= sPos.y - 0.01f && !flag)
        {
            PinJudge.isChallengeClear = true;
            flag = true;
        }
    }
}
