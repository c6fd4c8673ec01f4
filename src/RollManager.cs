/*
 * Keeps two sets of objects placed around the camera's height, in edit mode as well as play mode,
 * by dividing the camera's height above this object into rows of size height.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RollManager : MonoBehaviour
{
    public GameObject[] g1;
    public GameObject[] g2;
    public GameObject carmera;

    public float height;
    public float rh;
    public int count;

    public void checkRalitivePosition()
	{
		rh = carmera.transform.position.y - transform.position.y;
		// count is the row the camera is in. With height 10 and the camera 23 above, count is 2,
		// g1 goes to 15 and g2 to 25, so the pair spans the camera. g2 needs at least as many
		// entries as g1.
		count = (int)Mathf.Floor(rh / height);
		for (int i = 0; i < g1.Length; i++)
		{
			setH(g1[i], (-0.5f + count) * height);
			setH(g2[i], (0.5f + count) * height);
		}

	}
	public void setH(GameObject g, float h)
	{
		Vector2 v = g.transform.localPosition;
		v.y = h;
		g.transform.localPosition = v;
	}

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        checkRalitivePosition();
    }
}
