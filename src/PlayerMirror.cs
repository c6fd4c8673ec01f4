/*
 * Renders a player sprite on two SpriteRenderers and cross-fades between them through a _dis
 * shader value. show and unshow start the fade. Update advances it and sets the object's layer
 * from two ignore flags. setSprite picks frames by state and index, from its own sheets or, when
 * ifCopy, from the original player's list.
 */
using System.Collections;
using UnityEngine;

public class PlayerMirror : MonoBehaviour
{
    public bool ifCopy;
    public PlayerMove oriPlayer;
    SpriteRenderer sp;
    public Sprite[] stayFrame;
    public Sprite[] moveFrame;
    public Sprite[] jumpFrame;
    public Sprite[] pushFrame;
    public Sprite[] groundFrame;
    public Sprite[] wallFrame;
    private float showSpeed = 0.2f;
    private float unshowSpeed = 0.2f;
    public SpriteRenderer sp2;
    public bool isShow;
    public bool onAnime;
    public float showCount;
    ArrayList frameList = new ArrayList();
    MaterialPropertyBlock mp;
    float dt;

    public bool ignoreFlag1;
    public bool ignoreFlag2;
    public bool ignoreFlagFinal;

    public void setSprite(int st, int fr, bool flip)
    {
        // st indexes frameList in the order filled in Start: 0 stay, 1 move, 2 jump, 3 push, 4
        // ground, 5 wall.
        sp.sprite = ((Sprite[])frameList[st])[fr];
        sp.flipX = flip;
        sp2.sprite = ((Sprite[])frameList[st])[fr];
        sp2.flipX = flip;
        
    }

    public void setPosition(Vector3 p)
    {
        transform.localPosition = p;
    }

    public void show()
    {
        // A call that matches the current state does nothing, so a fade in progress is not
        // restarted; unshow also raises ignoreFlag2 and show clears it.
        if (!isShow)
        {
            isShow = true;
            onAnime = true;
            ignoreFlag2 = false;
        }
    }
    public void unshow()
    {
        if (isShow)
        {
            isShow = false;
            onAnime = true;
            ignoreFlag2 = true;
        }
    }

    public void updateAnime(float t)
    {
        if (onAnime)
        {
            if (isShow)
            {
                // showCount moves 0.2 per 0.02 s frame (t * 50 * 0.2), so three such frames take
                // it from 0 to 0.6 and a full fade takes 0.1 s.
                showCount += t * 50 * showSpeed;
                if (showCount >= 1)
                {
                    showCount = 1;
                    onAnime = false;
                }
            }
            else
            {
                showCount -= t * 50 * unshowSpeed;
                if (showCount <= 0)
                {
                    showCount = 0;
                    onAnime = false;
                }
            }
            // Both renderers share one property block but get complementary values: showCount on
            // sp and 1 - showCount on sp2.
            mp.SetTexture("_MainTex", sp.sprite.texture);
            mp.SetFloat("_dis", showCount);
            sp.SetPropertyBlock(mp);
            mp.SetTexture("_MainTex", sp2.sprite.texture);
            mp.SetFloat("_dis", 1-showCount);
            sp2.SetPropertyBlock(mp);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        sp = GetComponent<SpriteRenderer>();
        frameList.Add(stayFrame);
        frameList.Add(moveFrame);
        frameList.Add(jumpFrame);
        frameList.Add(pushFrame);
        frameList.Add(groundFrame);
        frameList.Add(wallFrame);
        isShow = true;
        onAnime = false;
        showCount = 1;
        if (ifCopy) {
            frameList = oriPlayer.frameList;
        }
        mp = new MaterialPropertyBlock();
        mp.SetFloat("_dis", 0);
        sp2.SetPropertyBlock(mp);
    }
    public void updateIgnore()
    {
        // The final flag is ignoreFlag1 OR ignoreFlag2 and selects layer 19 when set, 18
        // otherwise; it is recomputed only when it differs from ignoreFlag1 or ignoreFlag2 is
        // raised.
        if (ignoreFlagFinal != ignoreFlag1 || ignoreFlag2)
        {
            ignoreFlagFinal = (ignoreFlag1 || ignoreFlag2);
            if (ignoreFlagFinal)
            {
                gameObject.layer = 19;
            }
            else
            {
                gameObject.layer = 18;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        dt = Time.deltaTime;
        updateAnime(dt);
        updateIgnore();
    }
}
