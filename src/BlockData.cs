/*
 * Fades one block in or out and keeps its PositionX, layer and collider matched to its side. Start
 * shifts PositionX 20 toward the other side, calls mm.registration, picks the starting visibility
 * and, for non-isL blocks, mirrors the collider. show and unshow only set the target and the
 * layer. Update then steps the fade and refreshes PositionX for moving blocks.
 */
using UnityEngine;

public class BlockData : MonoBehaviour
{
    public bool isL;
    public int type;
    public int groupNum;
    public float PositionX;
    public MapManager mm;
    private SpriteRenderer sr;
    private MaterialPropertyBlock mp;
    public bool isShow;
    private bool onAnime;
    private float showCount;
    private float showSpeed = 0.2f;
    private float unshowSpeed = 0.2f;

    public bool isMove;


    public void show()
    {
        if (!isShow)
        {
            isShow = true;
            onAnime = true;

            if (isL) gameObject.layer = 10;
            else gameObject.layer = 12;
        }
    }

    /// <summary>
    /// The fade only starts if the block is shown, but with colDown the layer is still set to 11 or
    /// 13 even when it was already hidden. Passing false hides the block without touching the
    /// layer.
    /// </summary>
    public void unshow(bool colDown = true)
    {
        if (isShow)
        {
            isShow = false;
            onAnime = true;
        }

        if (colDown)
        {
            if (isL) gameObject.layer = 11;
            else gameObject.layer = 13;
        }
    }

    /// <summary>
    /// Moves showCount toward 1 or 0 at t*50*0.2, which is 10 per second. At t = 0.02 each frame
    /// adds 0.2, so the fade ends on the fifth frame, clamped to the bound. Nothing is written
    /// after that.
    /// </summary>
    public void updateAnime(float t)
    {

        if (onAnime)
        {
            if (isShow)
            {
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
            mp.SetFloat("_dis", showCount);
            sr.SetPropertyBlock(mp);
        }
    }

    /// <summary>
    /// Static blocks pass 0 and are deactivated on a false result, while moving blocks pass 1 and
    /// ignore it. The return leaves only this method, so Start still builds the property block.
    /// </summary>
    public void registrate()
    {
        if (!isMove)
        {
            if (!mm.registration(gameObject, 0, groupNum, isL))
            {
                gameObject.SetActive(false);
                return;
            }
        }
        else
        {
            mm.registration(gameObject, 1, groupNum, isL);
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();

        PositionX = transform.position.x + 0.25f;
        if (isL) PositionX += 20;

        else
        {
            PositionX -= 20;
        }
        registrate();

        mp = new MaterialPropertyBlock();
        mp.SetTexture("_MainTex", sr.sprite.texture);
        mp.SetFloat("_dis", 0);

        // An isL block at x = -30 gets PositionX -9.75, below 0, so it starts shown. Only the
        // hidden branch pushes _dis 0 to the renderer.
        if ((PositionX > 0 && !isL) || (PositionX < 0 && isL))
        {
            isShow = true;
            showCount = 1;
        }
        else
        {
            isShow = false;
            showCount = 0;
            sr.SetPropertyBlock(mp);
        }

        if (!isL)
        {//calculate the offset automatically
            // offset.x works out to 19.75 - 2x, so with unit scale the collider centre sits at
            // world x 19.75 - x. For example, x = 20 puts it at -0.25.
            float curX = transform.position.x - 20 + 0.25f;
            BoxCollider2D b = GetComponent<BoxCollider2D>();
            b.offset = new Vector2(-19.75f - 2 * curX, 0.25f);
        }
    }

    float dt = 0;
    // Update is called once per frame
    void Update()
    {
        dt = Time.deltaTime;
        updateAnime(dt);
        // Moving blocks refresh PositionX every frame using the same +0.25 and side's 20 shift as
        // Start.
        if (isMove) PositionX = transform.position.x + (isL ? 20.25f : -19.75f);
    }
}
