/*
 * Moves and animates one bullet. It first plays the st sprites one every 0.09 s, then moves and
 * loops the on sprites. curSpeed goes from Speed1 toward Speed2 at acc per second, and position
 * advances along the unit SpeedDri by curSpeed*50 per second. The layer is set to 21 or 22 by
 * whether x lies inside bd's range, reversed for non-isL bullets. The bullet is destroyed beyond
 * |x| 15 or |y| 77.5.
 */
using UnityEngine;

public class oneBu : MonoBehaviour
{
    public Sprite[] st;
    public Sprite[] on;
    public buData bd;
    public bool isL;
    private SpriteRenderer sp;
    public int stFrame;
    public int onFrame;
    public float Counter;
    private float stTime = 0.09f;
    public Vector2 SpeedDri;
    public bool OnMove;
    public float Speed1;
    public float Speed2;
    public float curSpeed;
    public float acc;
    public BoxCollider2D box;
    // Start is called before the first frame update
    void Start()
    {
        sp = GetComponent<SpriteRenderer>();
        curSpeed = Speed1;
        // A zero SpeedDri has no direction to normalize, so callers must pass a nonzero vector.
        SpeedDri = SpeedDri / SpeedDri.magnitude;
        box = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // With unit scale, the collider centre sits at world -x, the mirror image of the bullet.
        if(!isL)box.offset = new Vector2(-2 * transform.position.x,0);
        if (Mathf.Abs(transform.position.x) > 15f || Mathf.Abs(transform.position.y) > 77.5f) Destroy(gameObject);
        if (OnMove)
        {
            if(acc>0){
                if(curSpeed>=Speed2)curSpeed = Speed2;
                else curSpeed+=acc*Time.deltaTime;
            }
            if(acc<0){
                if(curSpeed<=Speed2)curSpeed = Speed2;
                else curSpeed+=acc*Time.deltaTime;
            }

            Vector2 localposition = transform.localPosition;
            // With Speed1 0.05 and acc -0.014, the bullet starts at 2.5 units per second and
            // reaches Speed2 0.02 after about 2.1 s.
            localposition += SpeedDri*Time.deltaTime*curSpeed*50f;
            transform.localPosition = localposition;
        }
        float X = transform.position.x;
        if (isL)
        {
            if (X > bd.x1 && X < bd.x2)
            {
                gameObject.layer = 21;
            }
            else
            {
                gameObject.layer = 22;
            }
        }
        else
        {
            if (X > bd.x1 && X < bd.x2)
            {
                gameObject.layer = 22;
            }
            else
            {
                gameObject.layer = 21;
            }
            
        }
        
        Counter += Time.deltaTime;
        if (Counter > stTime)
        {
            Counter = 0;
            // From stFrame 0, three ticks reach frame 3 and the fourth starts movement, about 0.36
            // s after spawning. Both sprite arrays need at least four entries.
            if (stFrame < 3)
            {
                stFrame += 1;sp.sprite = st[stFrame];
            }
            else
            {
                OnMove = true;
                onFrame += 1;
                if (onFrame > 3)onFrame = 0;
                sp.sprite = on[onFrame];
            }
        }
    }
}
