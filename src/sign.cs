using UnityEngine;

/// <summary>
/// stAnime(n) shows sprite n and restarts a 2.3 s sequence. The mask grows to scale 3 over 0.3 s,
/// and the sprite blinks off and on every 0.3 s until 1.5 s. The mask then shrinks to 0 between 2
/// and 2.3 s, when the sequence stops.
/// </summary>
public class sign : MonoBehaviour
{
    public Sprite[] spL;
    public GameObject sp;
    public GameObject mask;
    public float animeCount;
    public bool OnAnime;
    public bool ifShow;
    public void stAnime(int n){
        sp.GetComponent<SpriteRenderer>().sprite = spL[n];
        OnAnime = true;
        animeCount = 0;
    }
    public void disappre(){
        sp.transform.localPosition = new Vector2(0,100);
    }
    public void appre(){
        sp.transform.localPosition = new Vector2(0,1.5f);
    }
    public void setSize(float x)
    {
        mask.transform.localScale = new Vector2(x, x);
    }
    // Update is called once per frame
    void Update()
    {
        if (OnAnime)
        {
            animeCount += Time.deltaTime;
            if (animeCount < 0.3f) setSize(3 * animeCount / 0.3f);
            else if(animeCount < 0.6f) disappre();
            else if(animeCount < 0.9f) appre();
            else if(animeCount < 1.2f) disappre();
            else if(animeCount < 1.5f) appre();
            else if(animeCount>2 && animeCount<2.3f)setSize(3 * (2.3f - animeCount) / 0.3f);
            else if (animeCount > 2.3f)
            {
                setSize(0); OnAnime = false;
            }
        }
        // A hidden sign is moved out every frame, overriding the blink.
        if (!ifShow)
        {
            disappre();
        }
    }
}
