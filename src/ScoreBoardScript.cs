using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds each round's hits by its index; ExtremeBowling has no round limit, so any index is taken.
/// </summary>
public class ScoreBoardScript : MonoBehaviour {

    public static Dictionary<int, string> ScoreStrings = new Dictionary<int, string>();
}
