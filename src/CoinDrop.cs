/*
 * Shuttles a dropper between StartPos and EndPos, reversing every time seconds. Each Fire1 press
 * spawns Prefab half a unit below it and counts the coin for the on-screen label.
 */
using UnityEngine;

public class CoinDrop : MonoBehaviour
{
    public Vector3 StartPos;
    public Vector3 EndPos;
    public Vector3 CoinPos;
    public float time;
    Vector3 deltaPos;
    float elapsedTime;
    public GameObject Prefab;
    int CoinCount;
    bool bStartToEnd = true;
    // Use this for initialization
    void Start()
    {
        transform.position = StartPos;
        deltaPos = (EndPos - StartPos) / time;
        elapsedTime = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = transform.position + deltaPos * Time.deltaTime;
        elapsedTime += Time.deltaTime;

        // CoinPos is taken before the reversal snap, so a press in a reversal frame spawns at the
        // pre-snap position.
        CoinPos = transform.position;
        CoinPos.y -= 0.5f;

        if (elapsedTime > time)
        {
            if (bStartToEnd)
            {
                deltaPos = (StartPos - EndPos) / time;
                transform.position = EndPos;

            }
            else
            {
                deltaPos = (EndPos - StartPos) / time;
                transform.position = StartPos;

            }
            bStartToEnd = !bStartToEnd;
            elapsedTime = 0f;
        }


        if (Input.GetButtonDown("Fire1"))
        {
            Instantiate(Prefab, CoinPos, Prefab.transform.rotation);
            CoinCount++;
        }
    }

    void OnGUI()
    {
        GUI.color = Color.black;
        // The label's rectangle is fixed in screen pixels.
        GUI.Label(new Rect(580, 60, 300, 500), "コイン投入" + CoinCount + "枚");
    }
}
