/*
 * Reloads the current scene once this object falls below DELETE_Y_POS, checked every physics step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckFallDelete : MonoBehaviour
{
    public float DELETE_Y_POS = -3.0f;

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (transform.position.y < DELETE_Y_POS)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }



}
