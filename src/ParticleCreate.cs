using UnityEngine;

public class ParticleCreate : MonoBehaviour
{
	public GameObject particlePrefab;

	float setTime;
	float Timer;

	// Use this for initialization
	void Start () {
		Instantiate (particlePrefab);
		// The next spawn comes after a random 1 to 3 seconds; Update restarts this wait after each
		// spawn.
		setTime = Random.Range (1f, 3f);
	}
	
	// Update is called once per frame
	void Update () {
		Timer += Time.deltaTime;

		if (setTime < Timer) {
			Instantiate (particlePrefab);
			setTime = Random.Range (1f, 3f);
			Timer = 0;
		}
	}
}
