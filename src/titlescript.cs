using UnityEngine;

/// <summary>
/// The title's script. PushCount counts every press of a game for the play log.
/// </summary>
public class titlescript : MonoBehaviour {

    public static int PushCount;
}
