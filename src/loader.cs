/*
 * Acts as a checkpoint altar: when the player overlaps it while it is shown, it stores life as the
 * player's respawn point and plays a one-shot activation animation whose light grows with each
 * frame. Separately, show and unshow fade the sprite's _dis value and the light intensity
 * together.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering;
public class loader : MonoBehaviour
{
	public Sprite[] altarFrame;
	public float altarTime;
	private SpriteRenderer spriteRender;
	public UnityEngine.Experimental.Rendering.Universal.Light2D pt;
	public bool isActive;
	public float altarCount;
	public int onAltarFrame;
    public float dt;
    public LayerMask player;
    public BoxCollider2D cker;
    private ContactFilter2D cf;
    private float coN;
    public Collider2D[] coRes;
    public bool isL;
    public Vector2 life;

    private void UpdateAltar(float t)
	{
		if(isActive)
		{
			altarCount+=t;
			// Each frame step sets the light radius to 2×frame/count; for example, frame 3 of 6
			// gives 1. Past the last frame the index steps back, so the final sprite stays and
			// isActive turns off.
			if(altarCount>altarTime)
			{
				altarCount=0;
				onAltarFrame++;
				if(onAltarFrame>=altarFrame.Length)
				{
					isActive=false;
					onAltarFrame--;
					return;
				}
				setSprite();
				pt.pointLightOuterRadius=2f*onAltarFrame/altarFrame.Length;
			}
		}
	}

	public void setSprite()
	{
		spriteRender.sprite=altarFrame[onAltarFrame];
	}

    // 添加特效
    private MaterialPropertyBlock mp;
    public bool isShow;
    public bool onAnime;
    public float showCount;
    private float showSpeed = 0.2f;
    private float unshowSpeed = 0.2f;

    public void show()
    {
        if (!isShow)
        {
            isShow = true;
            onAnime = true;
        }
    }

    public void unshow(bool colDown=true)
    {
        if (isShow)
        {
            isShow = false;
            onAnime = true;

        }
    }

    public void updateAnime(float t)
    {
        if (onAnime)
        {
            if (isShow)
            {
                // Fades at 10 per second (50 × 0.2), taking 0.1 s end to end; light intensity
                // follows at 1.4 × showCount.
                showCount += t * 50f * showSpeed;
                if (showCount >= 1)
                {
                    showCount = 1;
                    onAnime = false;
                }
            }
            else
            {
                showCount -= (t * 50f * unshowSpeed);
                if (showCount <= 0)
                {
                    showCount = 0;
                    onAnime = false;
                }
            }



            mp.SetFloat("_dis", showCount);
            spriteRender.SetPropertyBlock(mp);
            pt.intensity = 1.4f * showCount;

        }
    }

    public float PositionX;
    public PlayerMove playerr;

    void Start()
    {
        isActive = false;
        spriteRender = GetComponent<SpriteRenderer>();

        mp = new MaterialPropertyBlock();
        // The texture is set only once, here; updateAnime changes only _dis.
        mp.SetTexture("_MainTex", spriteRender.sprite.texture);
        isShow = true;
        showCount = 1f;


        cker=GetComponent<BoxCollider2D>();
        cf.SetLayerMask(player);

        PositionX = transform.position.x;

        
    }

    // Update is called once per frame
    void Update()
    {
    	dt=Time.deltaTime;
    	UpdateAltar(dt);

        updateAnime(dt);

        coN=cker.OverlapCollider(cf,coRes);

        // A hidden altar cannot be claimed. relife is written only when the altar is not already
        // animating; once the animation finishes isActive is false again, so touching the altar
        // later stores the point again.
        if(coN>0&&isShow)
        {
          if(isActive==false)
          {
            playerr.relife=life;
          }
          isActive=true;
        }


    }


}
