/*
 * Plays named one-shot sounds and fades three background tracks toward the target volumes chosen
 * by swBGM.
 */
using UnityEngine;


[System.Serializable]
public class SoundData
{
    public AudioSource a;
    public string name;
}
public class SoundManager : MonoBehaviour
{
    public SoundData[] soundList;
    public void playSound(string name)
	{
		// Linear search: the first entry with a matching name plays, and an unknown name does
		// nothing.
		for(int i=0;i<soundList.Length;i++)
		{
			if(soundList[i].name==name)
			{
				soundList[i].a.Play();
				return;
			}
		}
	}

    public AudioSource b1;
	public AudioSource b2;
	public AudioSource b3;
	public float speed;

	public float bd1;
	public float bd2;
	public float bd3;
	public float bc1;
	public float bc2;
	public float bc3;
	public bool endd;
	public void swBGM(int n)
	{
		if(n==0)
		{
			bd1=0.8f;
			bd2=0;
			bd3=0;
		}
		else if(n==1)
		{
			bd1=0f;
			bd2=0.3f;
			bd3=0f;
		}
		else
		{
			bd1=0f;
			bd2=0;
			bd3=0.8f;
		}
		// endd overrides any choice and silences all three tracks.
		if(endd)
		{
			bd1=0f;
			bd2=0;
			bd3=0f;
		}
	}

    void Update()
    {
        float t=Time.deltaTime;
		// Each current volume eases toward its target with a Lerp factor of speed×t×50 and snaps
		// to it once within 0.05; for example, speed 0.02 at t 0.02 gives factor 0.02, so a volume
		// going from 0 toward 0.8 rises by 0.016 on the first frame.
		if(Mathf.Abs(bd1-bc1)<0.05f)
		{
			bc1=bd1;
		}
		else
		{
			bc1=Mathf.Lerp(bc1,bd1,speed*t*50);
		}

		if(Mathf.Abs(bd2-bc2)<0.05f)
		{
			bc2=bd2;
		}
		else
		{
			bc2=Mathf.Lerp(bc2,bd2,speed*t*50);
		}

		if(Mathf.Abs(bd3-bc3)<0.05f)
		{
			bc3=bd3;
		}
		else
		{
			bc3=Mathf.Lerp(bc3,bd3,speed*t*50);
		}
		b1.volume=bc1;
		b2.volume=bc2;
		b3.volume=bc3;
    }
}
