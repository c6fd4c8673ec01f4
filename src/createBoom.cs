/*
 * Spawns explosion effects as children of this object on request, with an inspector flag that
 * triggers one at the origin.
 */
using UnityEngine;

public class createBoom : MonoBehaviour
{
    public GameObject boomPreset;
    public bool test;
    public void boom(float x,float y)
	{
        GameObject g;
        // The effect object is placed 50 units left of x while its light goes to (x, y, 12);
        // pixelBoom starts animating once onBoom is set.
        g=Instantiate(boomPreset,new Vector3(-50+x,y,0),new Quaternion(),transform);
        g.GetComponent<pixelBoom>().onBoom=true;
        g.GetComponent<pixelBoom>().pt.transform.position=new Vector3(x,y,12);
	}

	void Update()
    {
        if(test)
        {
            test=false;
            boom(0,0);
        }
    }


}
