/*
 * Each frame while isTapped is false, sets the Y scale from value, relative to the scale recorded
 * in Start.
 */
using UnityEngine;

public class ScaleChange : MonoBehaviour {

	public TextMesh _resultText;
	public float value = 0.0f;
	private Vector3 defaultScale;

	private bool isTapped = false;
	private float resultValue;

	public bool CHANGE_X = false;
	public bool CHANGE_Y = false;
	public bool CHANGE_Z = false;


    void Start()
    {
        defaultScale = transform.localScale;
    }


    void Update()
    {
        if (isTapped == false)
        {
            changeSize();
        }

    }


    void changeSize()
    {

        Vector3 tmpScale = transform.localScale;

        if (CHANGE_Y == true)
        {
            // With a default y of 2 and a value of 5, y becomes 1; a value of 10 restores the
            // original height.
            tmpScale.y = this.defaultScale.y * value / 10;
        }
        transform.localScale = tmpScale;

    }
}
