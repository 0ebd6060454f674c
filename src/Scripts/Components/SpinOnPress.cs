using UnityEngine;

public class SpinOnPress : MonoBehaviour {
	
	public GameObject ToSpin;
	public GameObject AlphaDown;
	
	float Timer;
	
	
	TweenAlpha MyAlpha;
	TweenAlpha MyAlpha2;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Timer > 0.0f)
		{
			ToSpin.transform.RotateAround(ToSpin.transform.position, Vector3.forward, -5.0f);
			Timer -= Time.deltaTime;	
		}
	}
	
	
	public void StartSpin()
	{
		Timer = 1.0f;
		
		
		if(MyAlpha != null)
		{
			Destroy(MyAlpha);
		}
		MyAlpha = AlphaDown.AddComponent<TweenAlpha>();
		MyAlpha.duration = 0.4f;
		MyAlpha.from = 0.8f;
		MyAlpha.to = 0.0f;
		
		if(MyAlpha2 != null)
		{
			Destroy(MyAlpha2);
		}
		MyAlpha2 = ToSpin.AddComponent<TweenAlpha>();
		MyAlpha2.duration = 1.0f;
		MyAlpha2.from = 1.0f;
		MyAlpha2.to = 0.0f;
	}
	
	
}
