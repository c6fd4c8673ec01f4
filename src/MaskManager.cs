/*
 * Drives a masked band between two edges that slide between -11 and 11. The skill calls set the
 * targets dpx1 and dpx2. Each frame updateX eases px1/px2 at speed and pxx1/pxx2 at speed2 toward
 * them. setRange() then sends px1 + 10 and px2 + 10 to MapManager.changeRange and places the
 * lasers, and setLR sizes the masks from pxx1 and pxx2.
 */
using UnityEngine;

public class MaskManager : MonoBehaviour
{
    public MapManager mm;
    public float px1;
    public float dpx1;
    public float px2;
    public float dpx2;
    public float speed;
    public float speed2;
    public float pxx1;
    public float pxx2;
    float dt;

    public PlayerMove oriPlayer;

    public GameObject maskL;
    public GameObject maskR;
    public GameObject maskC;
    public GameObject laser1l;
    public GameObject laser1r;
    public GameObject laser2l;
    public GameObject laser2r;

    public SoundManager soundM;
    public buData buD;
    public bool isFlip;
    public int mapState;
    
    public void setLR(float x1, float x2)
    {
        if (x1 > x2)
        {
            float tem = x1;
            x1 = x2;
            x2 = tem;
        }
        // Sorted edges place the centre mask at x1 with width x2 - x1 and copies 20 units to each
        // side; e.g. edges -11 and 11 give width 22.
        setMask(maskR, x1 + 20, x2 - x1);
        setMask(maskL, x1 - 20, x2 - x1);
        setMask(maskC, x1, x2 - x1);
        buD.x1 = x1;
        buD.x2 = x2;
    }

    public void setMask(GameObject mask, float x, float l)
    {
        Vector3 v = mask.transform.localPosition;
        v.x = x;
        mask.transform.localPosition = v;
        v = mask.transform.localScale;
        v.x = l;
        mask.transform.localScale = v;
    }

    public void onSkill(bool dir)
    {
        soundM.playSound("switch");
        if (dir) {
            soundM.swBGM(0);
        }
        else
        {
            soundM.swBGM(2);
        }
        // isFlip picks the edge that moves: dpx1 when flipped, dpx2 otherwise. dir true sends it
        // outward (dpx1 to -11, dpx2 to 11) and sets mapState 1; dir false sends it to the
        // opposite end and sets -1.
        if (isFlip)
        {
            if (dir)
            {
                dpx1 = -11;
                mapState = 1;
            }
            else
            {
                dpx1 = 11;
                mapState = -1;
            }
        }
        else
        {
            if (dir)
            {
                dpx2 = 11;
                mapState = 1;
            }
            else
            {
                dpx2 = -11;
                mapState = -1;
            }
        }
    }
    public void deSkill()
    {
        soundM.playSound("unswitch");
        soundM.swBGM(1);
        // isFlip is re-read from which side of x 0 the original player stands on, so the next
        // onSkill moves that side's edge.
        if (oriPlayer.transform.position.x > 0)
        {
            isFlip = true;
        }
        else
        {
            isFlip = false;
        }
        if (mapState == 1)
        {
            if (isFlip)
            {
                dpx1 = 0;
            }
            else
            {
                dpx2 = 0;
            }
        }
        else
        {
            // From any mapState other than 1, both edges first snap to one end, then only the
            // chosen edge's target returns to 0; e.g. when flipped, both sit at 11 and the left
            // edge slides back to 0.
            if (isFlip)
            {
                setRange(11, 11, true);
                dpx1 = 0;
            }
            else
            {
                setRange(-11, -11, true);
                dpx2 = 0;
            }
        }
        mapState = 0;
    }

    public void setRange(float x1, float x2, bool imm = false)
    {
        if (imm)
        {
            immChangePX(x1, false);
            immChangePX(x2, true);
        }
        else
        {
            changePx(x1, false);
            changePx(x2, true);
        }
    }
    /// <summary>
    /// changePx with imm sets px and its target, then changePxx sets pxx without touching the
    /// target, so px, pxx and dpx all end equal to the clamped x.
    /// </summary>
    public void immChangePX(float x, bool which)//false == L
    {
        changePx(x, which, true);
        changePxx(x, which, false);
    }

    public void changePx(float x, bool which, bool imm = false)//false == L
    {
        if (x > 11)
        {
            x = 11;
        }
        else if (x < -11)
        {
            x = -11;
        }
        if (which)
        {
            px2 = x;
            if (imm)
            {
                dpx2 = x;
            }
        }
        else
        {
            px1 = x;
            if (imm)
            {
                dpx1 = x;
            }
        }
    }

    public void changePxx(float x, bool which, bool imm = false)//false == L
    {
        if (x > 11)
        {
            x = 11;
        }
        else if (x < -11)
        {
            x = -11;
        }
        if (which)
        {
            pxx2 = x;
            if (imm)
            {
                dpx2 = x;
            }
        }
        else
        {
            pxx1 = x;
            if (imm)
            {
                dpx1 = x;
            }
        }
    }

    public void updateX(float t)
    {
        if(Mathf.Abs(px1-dpx1) > 0.1f)
        {
            // The Lerp share per frame is speed * t * 100, capped at 1; e.g. speed 0.01 at t 0.02
            // gives 0.02, so px1 at 0 heading to -11 moves to -0.22. Within 0.1 the value snaps
            // straight to the target.
            float tp = speed * t * 100;
            if (tp > 1f) tp = 1f;
            changePx(Mathf.Lerp(px1, dpx1, tp), false);
        }else px1 = dpx1;
        if (Mathf.Abs(px2 - dpx2) > 0.1f)
        {
            float tp = speed * t * 100;
            if (tp > 1f) tp = 1f;
            changePx(Mathf.Lerp(px2, dpx2, tp), true);
        }
        else px2 = dpx2;

        if (Mathf.Abs(pxx1 - dpx1) > 0.1f)
        {
            float tp = speed2 * t * 100;
            if (tp > 1f) tp = 1f;
            changePxx(Mathf.Lerp(pxx1, dpx1, tp), false);
        }
        else pxx1 = dpx1;
        if (Mathf.Abs(pxx2 - dpx2) > 0.1f)
        {
            float tp = speed2 * t * 100;
            if (tp > 1f) tp = 1f;
            changePxx(Mathf.Lerp(pxx2, dpx2, tp), true);
        }
        else pxx2 = dpx2;
    }

    public void setRange()
    {
        mm.changeRange(px1 + 10, px2 + 10, true);
        Vector2 v = laser1l.transform.localPosition;
        v.x = px1;
        laser1l.transform.localPosition = v;
        v = laser1r.transform.localPosition;
        v.x = px2;
        laser1r.transform.localPosition = v;
        v = laser2l.transform.localPosition;
        v.x = pxx1;
        laser2l.transform.localPosition = v;
        v = laser2r.transform.localPosition;
        v.x = pxx2;
        laser2r.transform.localPosition = v;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Positions are eased first, then pushed to the map and lasers, then to the masks, so all
        // three use this frame's values.
        dt = Time.deltaTime;
        updateX(dt);
        setRange();
        setLR(pxx1, pxx2);
    }
}
