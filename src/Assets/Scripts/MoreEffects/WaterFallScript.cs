/*
 * Animates a looping chain of wave transforms. Each wave slides from one recorded start position
 * to the next over one timer cycle, facing and stretching toward its neighbour. It then takes on
 * the following pair, so the chain rotates round the ring.
 */
using UnityEngine;

public class WaterFallScript : MonoBehaviour
{


	public Transform[] Waves;
	Vector3[] WavesStart;
	
	int[] FromIndex;
	int[] ToIndex;
	
	public float Speed = 1;
	public float StreachPower = 10;
	public float RotateAdjust = 90;
    public int HideAfter;
	
	float Timer;
	
	// Use this for initialization
	void Start ()
	{
		WavesStart = new Vector3[Waves.Length];
		
		FromIndex = new int[Waves.Length];
		ToIndex = new int[Waves.Length];
		
		for (int i = 0; i < Waves.Length; i ++)
		{
			WavesStart[i] = Waves[i].localPosition;
			
			int nextWave = i + 1;
			if (nextWave > Waves.Length - 1)
				nextWave = 0;
			
			// Indexes wrap, so with three waves the pairs are 0 to 1, 1 to 2 and 2 to 0.
			FromIndex[i] = i;
			ToIndex[i] = nextWave;
			
			
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

		Timer += Time.deltaTime * Speed;
		
		for (int i = 0; i < Waves.Length; i ++)
		{
			
			int nextWave = i + 1;
			if (nextWave > Waves.Length - 1)
				nextWave = 0;
			
			
			Waves[i].localPosition = Vector3.Lerp(WavesStart[ FromIndex[i] ], WavesStart[ ToIndex[i] ], Timer);
			Waves[i].LookAt(Waves[nextWave]);
			Waves[i].eulerAngles += new Vector3(RotateAdjust, 0, 0);
				
			// Y scale follows the gap to the next wave; a gap of 20 with StreachPower 10 gives 2.
			Waves[i].localScale = new Vector3(Waves[i].localScale.x, Vector3.Distance(Waves[i].localPosition, Waves[nextWave].localPosition) / StreachPower, Waves[i].localScale.z);
		
			if (Timer >= 1)
			{
				FromIndex[i] = ToIndex[i];
				ToIndex[i] ++;
				if (ToIndex[i] > Waves.Length - 1)
					ToIndex[i] = 0;
                if (ToIndex[i] >= 0 && ToIndex[i] < HideAfter)
                {
                    if (Waves[i].gameObject.activeSelf == false)
                        Waves[i].gameObject.SetActive(true);
                }
                else if (ToIndex[i] > HideAfter)
                {
                    if (Waves[i].gameObject.activeSelf == true)
                        Waves[i].gameObject.SetActive(false);
                }
			}
		}


		// Timer is reset only after all waves have advanced, so every wave sees the same Timer
		// this frame; any overshoot past 1 is dropped.
		if (Timer >= 1)
		{
			Timer = 0;
		}
	}
}
