/*
 * Spawns bullet patterns from three independent timelines. Each runs on its own clock once its st
 * flag is set. Start turns each list's gap times into cumulative times. Every frame, each trigger
 * whose time has passed fires once through createBut, which maps type and info to a ring or a wall
 * of oneBu bullets.
 */
using UnityEngine;


public class buCreater : MonoBehaviour
{
    public GameObject bl;
    public GameObject br;
    public buData bd;
    public SoundManager soundM;

    public buTrigger[] buList;
    public float totalTime;
    public bool st1;

    public buTrigger[] buList2;
    public bool st2;
    public float totalTime2;
    public buTrigger[] buList3;
    public bool st3;
    public float totalTime3;

    public void CreateBu(bool isL, float x, float y, float dx, float dy, float speed1,float speed2,float acc)
    {
        GameObject prefab = br;
        if (isL) prefab = bl;
        // Spawns 69.5 units above y, parented to this object. The oneBu fields are set before its
        // Start runs, so its normalization uses these values.
        GameObject buu = Instantiate(prefab, new Vector3(x, y + 69.5f, 0), new Quaternion(), transform);
        oneBu temOne = buu.GetComponent<oneBu>();
        temOne.SpeedDri.x = dx;
        temOne.SpeedDri.y = dy;
        temOne.Speed1 = speed1;
        temOne.Speed2 = speed2;
        temOne.acc = acc;
        temOne.bd = bd;
        soundM.playSound("bu");
    }

    /// <summary>
    /// Directions are (sin, cos), so angle 0 points up. With N = 8 and dg = 20, bullets leave at
    /// 20°, 65° and so on every 45°. Speed falls from 0.05 toward 0.02.
    /// </summary>
    public void CreateRound(bool isL, int N, float x, float y, float dg = 0)
    {
        float gg = Mathf.PI * dg / 180;
        for (int i = 0; i < N; i++)
        {
            float g = Mathf.PI * 2 * i / N;
            CreateBu(isL, x, y, Mathf.Sin(g + gg), Mathf.Cos(g + gg), 0.05f, 0.02f, -0.014f);
        }
    }

    /// <summary>
    /// Covers y from -7 to 7.5 in steps of 0.5 and skips [hole, hole+2.5]. Hole -3 removes six
    /// slots, leaving 24 bullets. Speed1 equals Speed2, so the speed stays constant.
    /// </summary>
    public void CreateWall(bool isL, float x, bool dir, float hole)
    {
        float xx = -1;
        if (dir) xx = 1;
        for (int i = 0; i < 30; i++)
        {
            float y = i * 0.5f - 7;
            if (y < hole || y > hole + 2.5f)
                CreateBu(isL, x, y, xx, 0, 0.05f, 0.05f, -0.014f);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Works in place, so running it twice would add the gaps again. For example, gaps 1, 0.5,
        // 2 become 1, 1.5, 3.5.
        for (int i = 0; i < buList.Length - 1; i++)
        {
            buList[i + 1].time += buList[i].time;
        }
        for (int i = 0; i < buList2.Length - 1; i++)
        {
            buList2[i + 1].time += buList2[i].time;
        }
        for (int i = 0; i < buList3.Length - 1; i++)
        {
            buList3[i + 1].time += buList3[i].time;
        }
    }

    /// <summary>
    /// Positive info is the isL side and negative info the other side. Type 1 walls move toward -x
    /// and type 2 walls toward +x, and unlisted values spawn nothing.
    /// </summary>
    public void createBut(int type, int info)
    {
        if (type == 0)
        {
            if (info == 0) CreateRound(true, 8, -8.5f, -3.5f, 20);
            else if (info == -1) CreateRound(false, 8, 1.5f, -3.5f, 20);
        }
        if (type == 1)
        {
            if (info == 1) CreateWall(true, 0, false, -6);
            else if (info == 2) CreateWall(true, 0, false, -3);
            else if (info == 3) CreateWall(true, 0, false, 0);
            else if (info == -1) CreateWall(false, 10f, false, -6);
            else if (info == -2) CreateWall(false, 10f, false, -3);
            else if (info == -3) CreateWall(false, 10f, false, 0);
        }
        if (type == 2)
        {
            if (info == 1) CreateWall(true, -10, true, -6);
            else if (info == 2) CreateWall(true, -10, true, -3);
            else if (info == 3) CreateWall(true, -10, true, 0);
            else if (info == -1) CreateWall(false, 0f, true, -6);
            else if (info == -2) CreateWall(false, 0f, true, -3);
            else if (info == -3) CreateWall(false, 0f, true, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (st1)
        {
            totalTime += Time.deltaTime;
            for (int i = 0; i < buList.Length; i++)
            {
                if (buList[i].checkTime(totalTime))
                {
                    createBut(buList[i].type, buList[i].info);
                }
            }
        }
        if (st2)
        {
            totalTime2 += Time.deltaTime;
            for (int i = 0; i < buList2.Length; i++)
            {
                if (buList2[i].checkTime(totalTime2))
                {
                    createBut(buList2[i].type, buList2[i].info);
                }
            }
        }
        if (st3)
        {
            totalTime3 += Time.deltaTime;
            for (int i = 0; i < buList3.Length; i++)
            {
                if (buList3[i].checkTime(totalTime3))
                {
                    createBut(buList3[i].type, buList3[i].info);
                }
            }
        }
    }
}

[System.Serializable]
public class buTrigger
{
    public int type;
    public int info;
    public float time;
    [System.NonSerialized]
    public bool after;

    /// <summary>
    /// Returns true on the first call after time is passed. after is not serialized, so it starts
    /// false on each load.
    /// </summary>
    public bool checkTime(float t){
        if(t>time){
            if(after)return false;
            else{
                after = true;return true;
            }
        }else return false;
    }
    
}
