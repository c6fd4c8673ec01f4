/*
 * Animates an explosion: Round grows toward size at once, and after delay Mask grows toward size2
 * over it. The light's radius follows Round and its intensity fades as Mask grows, and the object
 * destroys itself once Mask passes Round's target.
 */
using UnityEngine;

public class pixelBoom : MonoBehaviour
{
    public GameObject Round;
    public GameObject Mask;
    public float speed;
    public float speed2;
    public float size;
    public float size2;
    public float size3;
    public float delay;
    public float curSize;
    public float curSize2;
    public bool onBoom;
    public UnityEngine.Experimental.Rendering.Universal.Light2D pt;

    public void setSize(GameObject g,float l)
    {
        g.transform.localScale=new Vector2(l,l);
    }
    public void setPosition(float x,float y)
    {
        Round.transform.localPosition=new Vector2(x,y);
        Mask.transform.localPosition=new Vector2(x,y);

    }
    public void setPosition(Vector2 a)
    {
        setPosition(a.x,a.y);
    }
    public void setPosition(Vector3 a)
    {
        setPosition(a.x,a.y);
    }
    public void changeSize(float t)
    {
        // Lerp with factor speed×t×50 covers a fixed fraction of the remaining gap each frame, so
        // growth slows as it nears the target.
        curSize=Mathf.Lerp(curSize,size,speed*t*50);
        if(delay>0)
        {
            delay-=t;
        }
        else
        {
        curSize2=Mathf.Lerp(curSize2,size2,speed2*t*50);
            // The comparison is against size, not size2, so destruction requires size2 to be
            // larger than size.
            if(curSize2>size)
            {
                Destroy(gameObject);
            }
        }
        setSize(Round,curSize);
        setSize(Mask,curSize2);
        // The radius runs from 0.12 up to size3+0.12 as Round reaches size; the intensity drops
        // from 4 toward 0 as Mask reaches size2.
        pt.pointLightOuterRadius=(curSize/size)*size3+0.12f;
        pt.intensity=4f*(1f-curSize2/size2);

    }

    // Update is called once per frame
    void Update()
    {
        if(onBoom)
        {
        changeSize(Time.deltaTime);
        }
    }
}
