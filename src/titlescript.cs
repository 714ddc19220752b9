using UnityEngine;

/// <summary>
/// The title's script on each mode button. PushCount counts every press for the play log; the
/// click starts a new game in the mode that challengeFlag chooses.
/// </summary>
public class titlescript : MonoBehaviour {

    public static int PushCount;
    public bool challengeFlag;

    // ボタンが押されると新しいゲームを始める
    public void OnClick()
    {
        BowlingBall.challengeFlag = challengeFlag;
        BowlingBall.gamecount = 0;
        BowlingBall.challengePinScore = 0;
        BowlingBall.challengeRotVal = 4.0f;
        PinScore.totalpinscore = 0;
    }
}
