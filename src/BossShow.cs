/*
 * Fades a boss sprite through the shader's _dis value. show and unshow only set the target, and
 * Update moves showCount 10 per second toward 1 or 0. sr must be assigned and hold a sprite before
 * Start.
 */
using UnityEngine;

public class BossShow : MonoBehaviour
{

    private float showSpeed = 0.2f;
    private float unshowSpeed = 0.2f;
    public SpriteRenderer sr;
    private MaterialPropertyBlock mp;
    public bool isShow;
    public bool onAnime;
    private float showCount;

    public void show()
    {
        if (!isShow)
        {
            isShow = true;
            onAnime = true;
        }
    }

    public void unshow()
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
    // Start is called before the first frame update
    void Start()
    {
        // showCount starts at 0, but the block is first applied to sr only when a fade runs.
        mp = new MaterialPropertyBlock();
        mp.SetTexture("_MainTex", sr.sprite.texture);
        mp.SetFloat("_dis", 0);
    }

    float dt = 0;
    // Update is called once per frame
    void Update()
    {
        dt = Time.deltaTime;
        updateAnime(dt);
    }
}
