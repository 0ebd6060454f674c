using UnityEngine;

public class DoorFillingCode : MonoBehaviour {
	UI2DSprite MySprite;
	float timer;
	public float SlowDown;
	public float delay;
	[Range(0,1)]
	public float Limit = 1;
	// Use this for initialization
	void Start () {
		MySprite = GetComponent<UI2DSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if(delay <= 0){
			// SlowDown is the seconds taken to reach full; 4 fills over 4 seconds.
			timer += Time.deltaTime / SlowDown;
			MySprite.fillAmount = Mathf.Clamp (timer, 0, Limit);

			// Stops updating once timer passes 1, even when Limit caps the fill lower.
			if(timer > 1){
				enabled = false;
			}
		}else{
			delay -= Time.deltaTime;
		}
	}
}
