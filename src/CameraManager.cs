/*
 * Moves the camera vertically to follow the player within height sections. Each frame it eases the
 * camera toward the target dh computed on the previous frame. It then picks the section the player
 * has reached and clamps the player's height into that section's band to set the next dh.
 */
using UnityEngine;
[System.Serializable]
public class classData
{
    public float hRange;
    public float stH;
}

public class CameraManager : MonoBehaviour
{
    public float dh = 0;
    public float ch = 0;
    public float speed;
    public classData[] cd;
    public int curClass = 0;
    public PlayerMove player;
    public float playerH;
    public void setH(float h)
    {
        Vector2 v = transform.position;
        v.y = h;
        transform.position = v;
    }

    public void updateH(float t)
    {
        if (Mathf.Abs(dh - ch) < 0.1f)
        {
            ch = dh;
        }
        else
        {
            // Within 0.1 of the target the camera snaps to it; otherwise Lerp closes a share of
            // the gap that scales with frame time, e.g. speed 0.02 at 0.02 s per frame moves 2% of
            // the way.
            ch = Mathf.Lerp(ch, dh, t * speed * 50);
        }
        setH(ch);
    }

    void Start()
    {

    }
    public void setH()
    {
        if (playerH > cd[curClass].stH + cd[curClass].hRange)
        {
            dh = cd[curClass].stH + cd[curClass].hRange;
        }
        else if (playerH < cd[curClass].stH)
        {
            dh = cd[curClass].stH;
        }
        else
        {
            dh = playerH;
        }
    }

    // Update is called once per frame
    void Update()
    {
        playerH = player.transform.position.y;
        updateH(Time.deltaTime);
        for (int i = 0; i < cd.Length; i++)
        {
            if (playerH + 5.675f > cd[i].stH)
            {
                curClass = i;
            }
        }
        setH();
    }
}
