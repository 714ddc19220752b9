/*
 * OnClick plays the assigned clip, and half a second later, counted in Update, the scene named
 * scenename loads. Further clicks replay the sound but do not reset the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class button1 : MonoBehaviour {
    public AudioClip audioClip1;
    private AudioSource audioSource;

    float time;
    int flag;

    public string scenename;

    // Use this for initialization
    public void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = audioClip1;
    }

    // Update is called once per frame
    public void Update()//ボタンを押されると
    {
        if (flag == 1)
        {
            time += Time.deltaTime;
            if (time >= 0.5f)
            {
                Application.LoadLevel(scenename);
            }
        }
    }

    public void OnClick()
    {
        flag = 1;
        audioSource.Play();
    }
}
