using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bounces the slider named "Slider" between 0 and 1.5 until Fire1 is pressed, then holds it there.
/// </summary>
public class BarCtrl : MonoBehaviour
{
    Slider _slider;
    int push=0;
    public int flag;
    float _hp;

    // Use this for initialization
    void Start()
    {
        _slider = GameObject.Find("Slider").GetComponent<Slider>();
    }

    void Update()
    {
        // The press is kept for the next physics step, which may not run in every frame.
        if(Input.GetButtonDown("Fire1"))
        {
            push = 1;
        }
    }

    void FixedUpdate()
    {
        if(push==0)
        {
            if (flag == 0)
            {
                // The step is 0.01 per physics step, so each leg takes about 150 steps.
                _hp += 0.01f;
                if (_hp >= 1.5)
                {
                    flag = 1;
                }
            }

            if (flag == 1)
            {
                _hp -= 0.01f;
                if (_hp <= 0.0f)
                {
                    flag = 0;
                }
            }
        }   


        // The slider is written every step, so after the press it keeps showing the held value.
        _slider.value = _hp;
    }
}
