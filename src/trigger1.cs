/*
 * Starts one or two move1 objects when the player enters this box.
 */
using UnityEngine;

public class trigger1 : MonoBehaviour
{
    public LayerMask player;
    public BoxCollider2D cker;
    private ContactFilter2D cf;
    private float coN;
    public Collider2D[] coRes;
    public bool onTrig;
    public bool LonTrig;
    public move1 M;
    public move1 M2;
    public void tri()
    {
        M.startMove();
        if(M2!=null)
        {
            M2.startMove();
        }
        
    }
    // Start is called before the first frame update
    void Start()
    {
      cker=GetComponent<BoxCollider2D>();
      cf.SetLayerMask(player);  
    }

    // Update is called once per frame
    void Update()
    {
      coN=cker.OverlapCollider(cf,coRes);

      if(coN>0)
      {
        onTrig=true;
        // Comparing with last frame's state makes tri fire only on the frame the overlap begins,
        // not on every frame the player stays inside; M2 is optional.
        if(LonTrig==false)
        {
          tri();
        }
      }
      else
      {
        onTrig=false;
      }
      LonTrig=onTrig;
    }
}
