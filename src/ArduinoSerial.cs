using UnityEngine;

/// <summary>
/// Has no behaviour; Start and Update have no body.
/// </summary>
public class ArduinoSerial : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
