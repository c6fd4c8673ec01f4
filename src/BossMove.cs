/*
 * Runs the boss fight as a timeline. Start registers 16 times in timeO, and once startB is set
 * totalT advances each frame. Each timeOnce flag is then true for exactly one frame, and Update
 * reads the flags by index to change animation, start buCreater waves, drive both signs, play
 * sounds and trigger explosions. Between some times setPosition slides both monsters. updateFrame
 * runs even before startB and flips sides at the end of state 3.
 */
using UnityEngine;

public class BossMove : MonoBehaviour
{
    public FrameData[] frameList;
    public int animeState;
    public int animeFrame;
    public float animeCount;
    public bool ifFilp;
    public float totalT;
    public bool startB;
    public sign signL;
    public sign signR;
    public buCreater butC;
    public SoundManager soundM;
    public AudioSource bb;
    private float dt;
    public float st = 5f;

    timeOnce[] timeO;

    int timeNum;

    public SpriteRenderer LL;
    public SpriteRenderer LR;
    public SpriteRenderer RL;
    public SpriteRenderer RR;
    public GameObject LMonster;
    public GameObject RMonster;

    public createBoom cBoom;

    /// <summary>
    /// Toggles which sprite lists each renderer uses and swaps both signs' visibility together.
    /// </summary>
    public void ffp()
    {
        ifFilp = !ifFilp;
        signL.ifShow = !signL.ifShow;
        signR.ifShow = !signR.ifShow;
    }
    /// <summary>
    /// RMonster is kept 10 units right of LMonster. For example, reStart's -14 puts them at -14 and
    /// -4.
    /// </summary>
    public void setPosition(float x)
    {
        Vector3 temPosition = LMonster.transform.position;
        temPosition.x = x;
        temPosition.z = 5.1f;
        LMonster.transform.position = temPosition;
        temPosition = RMonster.transform.position;
        temPosition.x = x+10;
        temPosition.z = 5.1f;
        RMonster.transform.position = temPosition;
    }

    /// <summary>
    /// All four lists are indexed by the same animeFrame, so each must be at least as long as
    /// SpriteListFL.
    /// </summary>
    public void setSprite()
    {
        if (ifFilp)
        {
            LL.sprite = frameList[animeState].SpriteListBL[animeFrame];
            LR.sprite = frameList[animeState].SpriteListBR[animeFrame];
            RL.sprite = frameList[animeState].SpriteListFL[animeFrame];
            RR.sprite = frameList[animeState].SpriteListFR[animeFrame];
        }
        else
        {
            LL.sprite = frameList[animeState].SpriteListFL[animeFrame];
            LR.sprite = frameList[animeState].SpriteListFR[animeFrame];
            RL.sprite = frameList[animeState].SpriteListBL[animeFrame];
            RR.sprite = frameList[animeState].SpriteListBR[animeFrame];
        }
    }

    /// <summary>
    /// A frame advances once animeCount exceeds the state's time, and the count resets to 0 rather
    /// than carrying over. Finishing state 3 flips sides and returns to state 0.
    /// </summary>
    public void updateFrame(float t)
    {
        animeCount += t;
        if (animeCount > frameList[animeState].time)
        {
            animeCount = 0;
            animeFrame += 1;
            if (animeFrame >= frameList[animeState].SpriteListFL.Length)
            {
                animeFrame = 0;
                if (animeState == 3)
                {
                    ffp();
                    changeAnimeState(0);
                }
            }
        }
        setSprite();
    }

    /// <summary>
    /// Setting the current state again is a no-op, so the per-frame calls inside the movement
    /// windows do not restart the animation.
    /// </summary>
    public void changeAnimeState(int s)
    {
        if (animeState != s)
        {
            animeState = s;
            animeCount = 0;
            animeFrame = 0;
        }
    }

    /// <summary>
    /// Clearing both bools lets every timed event fire again, and setting totalT to 0 re-arms the
    /// music start in Update.
    /// </summary>
    public void reStart()
    {
        totalT = 0;
        for (int i = 0; i < timeNum; i++)
        {
            timeO[i].flag = false;
            timeO[i].after = false;
        }
        setPosition(-4 - 10);
        changeAnimeState(0);
    }

    /// <summary>
    /// timeO holds 100 entries, so at most 100 times can be added.
    /// </summary>
    public void addTime(float x)
    {
        timeO[timeNum] = new timeOnce(x);
        timeNum++;
    }

    // Start is called before the first frame update
    void Start()
    {
        timeO = new timeOnce[100];
        timeNum = 0;
        addTime(5f);
        addTime(7.5f);
        addTime(19.5f);
        addTime(22f);
        addTime(27f);
        addTime(29.5f);
        addTime(48f);
        addTime(52f);
        addTime(54.5f);
        addTime(59.5f);
        addTime(70f);
        addTime(72.5f);
        addTime(77.5f);
        addTime(80f);
        addTime(83f);
        addTime(83.1f);

        reStart();
    }

    private void updateTime(float t)
    {
        totalT += t;
        for (int i = 0; i < timeNum; i++)
        {
            timeO[i].checkTime(totalT);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // updateTime runs later in the same frame, so totalT is 0 only on the first started frame
        // and the music switch happens once.
        if (startB && totalT == 0)
        {
            soundM.endd = true;
            soundM.speed = 0.05f;
            bb.Play();
            soundM.swBGM(1);
        }
        dt = Time.deltaTime;
        updateFrame(dt);
        if (startB)
        {
            updateTime(dt);

            if (totalT < st && totalT > 2)
            {
                // Slides the monsters from x -14 at 2 s to -8.5 at st (5 s), which is the start of
                // the later moves.
                setPosition(-4-10 + (5.5f) * (totalT - 2) / (st - 2));
                changeAnimeState(2);
            }

            // Each flag is true on one frame only. Indices follow the addTime order in Start: 0 is
            // 5 s, 1 is 7.5 s, and so on.
            if (timeO[0].flag)
            {
                changeAnimeState(0);
                signL.stAnime(0);
                signR.stAnime(0);
                soundM.playSound("war");
            }
            if (timeO[1].flag)
            {
                butC.st1 = true;
            }
            if (timeO[2].flag)
            {
                signL.stAnime(2);
                signR.stAnime(2);
            }
            if (timeO[3].flag)
            {
                changeAnimeState(2);
            }
            if (totalT > 22 && totalT < 27)
            {
                // Goes from -8.5 at 22 s to -1.5 at 27 s, where timeO[4] then fixes the position.
                setPosition(-8.5f + 7 * (totalT - 22) / 5);
            }
            if (timeO[4].flag)
            {
                setPosition(-1.5f);
                signL.stAnime(0);
                signR.stAnime(0);
                soundM.playSound("war");
                changeAnimeState(0);
            }
            if (timeO[5].flag)
            {
                changeAnimeState(3);
                butC.st2 = true;
            }
            if (timeO[6].flag)
            {
                signL.stAnime(4);
                signR.stAnime(4);
            }
            if (timeO[7].flag)
            {
                signL.stAnime(0);
                signR.stAnime(0);
                soundM.playSound("war");
                butC.st3 = true;
            }
            if (timeO[8].flag)
            {
                changeAnimeState(1);
            }
            if (totalT > 54.5 && totalT < 59.5)
            {
                setPosition(-1.5f - 7 * (totalT - 54.5f) / 5);
            }
            if (timeO[9].flag)
            {
                changeAnimeState(0);
                signL.stAnime(5);
                signR.stAnime(5);
            }
            if (timeO[10].flag)
            {
                changeAnimeState(2);
            }
            if (totalT > 70 && totalT < 72.5)
            {
                // The divisor is 5 over a 2.5 s window, so the monsters reach only -5 at 72.5 s.
                setPosition(-8.5f + 7 * (totalT - 70) / 5);
            }
            if (timeO[11].flag)
            {
                changeAnimeState(0);
                signL.stAnime(6);
                signR.stAnime(6);
            }
            if (timeO[12].flag)
            {
                changeAnimeState(0);
                signL.stAnime(7);
                signR.stAnime(7);
            }

            // Index 14 is 83 s and index 15 is 83.1 s, so the explosions come a tenth of a second
            // before the object is moved away.
            if (timeO[14].flag)
            {
                soundM.playSound("dead");
                cBoom.boom(-5, 66);
                cBoom.boom(5, 66);
            }
            if (timeO[15].flag)
            {
                transform.position = new Vector2(100, -100);
            }

        }

    }


}

[System.Serializable]
public class FrameData
{
    public Sprite[] SpriteListFL;
    public Sprite[] SpriteListBL;
    public Sprite[] SpriteListFR;
    public Sprite[] SpriteListBR;
    public float time;
}

public class timeOnce
{
    public float time;
    public bool flag;
    public bool after;
    public timeOnce(float time)
    {
        this.time = time; flag = false; after = false;
    }

    /// <summary>
    /// Uses a strict greater-than. With time 5, a step from 4.99 to 5.01 sets flag for that frame,
    /// and every later call clears it until reStart resets after.
    /// </summary>
    public void checkTime(float t)
    {
        if (t > time)
        {
            if (after) flag = false;
            else
            {
                flag = true;
                after = true;
            }
        }
    }
}
