using UnityEngine;

/// <summary>
/// Draws a sine trace one vertex per frame, with x from -199 to 201 and amplitude 80. theta
/// advances 1° per frame, so one wave takes 360 frames.
/// </summary>
public class DrowLine : MonoBehaviour
{
    public LineRenderer lr;
    int theta;
    int count;

    // Use this for initialization
    void Start()
    {
        theta = 0;
        count = 0;
        lr.SetVertexCount(count);
    }

    // Update is called once per frame 
    void Update()
    {
        // The trace restarts after 401 vertices, but theta keeps running, so the phase carries on.
        if (count > 400)
        {
            count = 0;
        }

        count++;
        lr.SetVertexCount(count);

        // 線の位置を指定する 
        lr.SetPosition(count - 1, new Vector3(-200 + count, 80 * Mathf.Sin(theta * Mathf.PI / 180), 0));

        theta++;
    }
}
