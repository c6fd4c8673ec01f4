/*
 * Runs death and respawn: touching a dead-zone layer, pressing R or a call to Dead starts a timed
 * sequence that removes the player, shows explosions and moves the player to PlayerMove.relife.
 * onDead blocks new deaths until the sequence ends.
 */
using UnityEngine;

public class lifeManager : MonoBehaviour
{
    public GameObject Player;
    public createBoom cBoom;
    public bool isDead;
    public bool onDead;
    public float timeCount;
    public bool telPlayer;
    public bool reTel;
    public bool reTel2;
    public PlayerMove ppp;
    public move1[] allMove;
    public SoundManager soundM;
    public BossMove bossM;
    public LayerMask deadZone;
    public BoxCollider2D cker;
    private ContactFilter2D cf;
    private float coN;
    public Collider2D[] coRes;
    // Start is called before the first frame update
    void Start()
    {
      cf.SetLayerMask(deadZone);
        
    }

    public void Dead()
    {
      // Ignored while a death sequence runs, so repeated hits during it do not restart it.
      if(onDead==false)
      {
        isDead=true;
      }
    }
    // Update is called once per frame
    void Update()
    {

      coN=cker.OverlapCollider(cf,coRes);

      if(coN>0)
      {
        Dead();
      }

      if(Input.GetKeyDown(KeyCode.R))
      {
        Dead();
      }
      // The flags are cleared here so that each timed step below fires once; explosions appear at
      // the player and at its mirror position at -x.
      if(isDead)
      {
        soundM.playSound("dead");
        isDead=false;
        onDead=true;
        timeCount=0;
        telPlayer=false;
        reTel=false;
        reTel2=false;
        Vector2 v2=Player.transform.position;
        cBoom.boom(v2.x,v2.y+0.4f);
        cBoom.boom(-v2.x,v2.y+0.4f);
        //按下死亡按钮后，进行程序检查
      }
      if(onDead)
      {
        timeCount+=Time.deltaTime;
        // Timeline: after 0.15 s the player is parked at (0, -50); after 3 s explosions mark the
        // respawn point and, if its y is below 60, every move1 returns to its start; after 3.1 s
        // the player is placed at relife with z 5; after 5 s new deaths are accepted.
        if(timeCount>0.15f&&telPlayer==false)
        {
          telPlayer=true;
          Player.transform.position=new Vector2(0,-50);
        }
        
        if(timeCount>3f&&reTel==false)
        {
          reTel=true;
          cBoom.boom(ppp.relife.x,ppp.relife.y+0.4f);
          cBoom.boom(-ppp.relife.x,ppp.relife.y+0.4f);
          if(ppp.relife.y <60)
          {
          for(int i=0;i<allMove.Length;i++)
          {
              allMove[i].rePlace();
          }
          }
        }
        if(timeCount>3.1f&&reTel2==false)
        {
          reTel2=true;
          Vector3 v=Player.transform.position;
          v.x=ppp.relife.x;
          v.y=ppp.relife.y;
          v.z=5;
          Player.transform.position=v;

        }
        if(timeCount>5f)
        {
          onDead=false;
        }
      }
    }
}
