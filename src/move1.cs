/*
 * Moves an object vertically from its starting y to dy once started, after an optional delay, and
 * signals a BossMove when it is the final mover.
 */
using UnityEngine;

public class move1 : MonoBehaviour
{
    public int type;
    public float delay;
    public float speed;
    public float dy;
    public float cy;
    public float oriY;
    public bool onMove;
    public BossMove bbmm;
    public bool isFinal;
    public void startMove()
    {
        onMove=true;
    }

    void Start()
    {
        cy=transform.position.y;
        oriY=transform.position.y;
    }

    /// <summary>
    /// Restores the starting y and stops; lifeManager calls this during respawn.
    /// </summary>
    public void rePlace()
    {
        cy=oriY;
        onMove=false;
        Vector2 v=transform.position;
        v.y=cy;
        transform.position=v;
    }

    // Update is called once per frame
    void Update()
    {
        float t=Time.deltaTime;
        if(onMove)
        {
            if(delay>0)
            {
                delay-=t;
            }
            else
            {
                // Moves speed×50 units per second; for example, speed 0.1 at t 0.02 moves 0.1 per
                // frame. The sign of speed sets the direction.
                cy+=t*speed*50;
            }

            // Arrival is checked against the direction of travel, so an overshoot is clamped to
            // dy; isFinal then sets bbmm.startB.
            if((cy>dy&&speed>0)||(cy<dy&&speed<0))
            {
                cy=dy;
                onMove=false;
                if(isFinal)
                {
                    bbmm.startB=true;
                }
            }

            Vector2 v=transform.position;
            v.y=cy;
            transform.position=v;
        }
    }
}
