/*
 * Keeps a single music object across scenes: one is created outside scene 0 if none exists, it is
 * destroyed in scene 0, and Escape loads scene 0.
 */
using UnityEngine;


public class SceneChange : MonoBehaviour {

	public GameObject BGMObj;

	// Use this for initialization
	void Start () {
		// The name matches the "(Clone)" suffix Unity gives instantiated objects.
		GameObject bgmObj = GameObject.Find (name: "BGMObject(Clone)");
		if (bgmObj == null && Application.loadedLevel != 0) {
			Instantiate (BGMObj);
		}
		if (Application.loadedLevel == 0) {
			GameObject.Destroy (bgmObj);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel(0);
			if (Application.loadedLevel == 0) {
				Application.Quit ();
			}
		}
	}
}
