using UnityEngine;

public class WaterFallScript : MonoBehaviour
{


	public Transform[] Waves;
	Vector3[] WavesStart;
	
	int[] LG;
	int[] NG;
	
	public float Speed = 1;
	public float StreachPower = 10;
	public float RotateAdjust = 90;
    public int HideAfter;
	
	float Timer;
	
	// Use this for initialization
	void Start ()
	{
		WavesStart = new Vector3[Waves.Length];
		
		LG = new int[Waves.Length];
		NG = new int[Waves.Length];
		
		for (int i = 0; i < Waves.Length; i ++)
		{
			WavesStart[i] = Waves[i].localPosition;
			
			int newSurface = i + 1;
			if (newSurface > Waves.Length - 1)
				newSurface = 0;
			
			LG[i] = i;
			NG[i] = newSurface;
			
			
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

		Timer += Time.deltaTime * Speed;
		
		for (int i = 0; i < Waves.Length; i ++)
		{
			
			int newSurface = i + 1;
			if (newSurface > Waves.Length - 1)
				newSurface = 0;
			
			
			Waves[i].localPosition = Vector3.Lerp(WavesStart[ LG[i] ], WavesStart[ NG[i] ], Timer);
			Waves[i].LookAt(Waves[newSurface]);
			Waves[i].eulerAngles += new Vector3(RotateAdjust, 0, 0);
				
			Waves[i].localScale = new Vector3(Waves[i].localScale.x, Vector3.Distance(Waves[i].localPosition, Waves[newSurface].localPosition) / StreachPower, Waves[i].localScale.z);
		
			if (Timer >= 1)
			{
				LG[i] = NG[i];
				NG[i] ++;
				if (NG[i] > Waves.Length - 1)
					NG[i] = 0;
                if (NG[i] >= 0 && NG[i] < HideAfter)
                {
                    if (Waves[i].gameObject.activeSelf == false)
                        Waves[i].gameObject.SetActive(true);
                }
                else if (NG[i] > HideAfter)
                {
                    if (Waves[i].gameObject.activeSelf == true)
                        Waves[i].gameObject.SetActive(false);
                }
			}
		}


		if (Timer >= 1)
		{
			Timer = 0;
		}
	}
}
