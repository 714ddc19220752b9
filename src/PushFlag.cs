using UnityEngine;

public class PushFlag : MonoBehaviour {
	
	/// <summary>
	/// Static, so the count is shared by every instance and keeps rising across presses.
	/// </summary>
	public static int pushbutton = 0;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update() {
		if(Input.GetButtonDown("Fire1"))
		{
			pushbutton++;
			Debug.Log(pushbutton);
		}
	}
}
