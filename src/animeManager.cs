using UnityEngine;

[System.Serializable]
public class animeSpeed
{
    public float speed;
    public Animator a;

}

public class animeManager : MonoBehaviour
{
    public animeSpeed[] aa;

    // Start is called before the first frame update
    void Start()
    {
        for(int i=0;i<aa.Length;i++)
        {
        	// Playback speeds are applied once at Start; later edits to aa take no effect.
        	aa[i].a.speed=aa[i].speed;
        }
    }
}
