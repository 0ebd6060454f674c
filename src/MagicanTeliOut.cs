using UnityEngine;

public class MagicanTeliOut : MonoBehaviour
{
	// Simple Script to Setup a 2D Particle System
	public GameObject ParticlePrefab;
	public int MaxParticle = 50;
	UITexture[] Particles;
	float[] PS;
	Vector2 [] SP;
	Vector2 [] EP;
	float[] MS;
	// Spawn Extra area
	public float ParticleJudder = 0;
	public Vector2 ScaleRange = new Vector2(1,10);
	public Color ColourMin = Color.black, ColourMax = Color.white;
	public float Speed = 1;
	float Timer = 0;
	void Start ()
	{
		ParticlePrefab.SetActive (true);
		Particles = new UITexture[MaxParticle];
		PS = new float[MaxParticle];
		SP = new Vector2[MaxParticle];
		EP = new Vector2[MaxParticle];
		MS = new float[MaxParticle];
		float RootD = Vector2.Distance(transform.localPosition,ParticlePrefab.transform.localPosition);
		for (int i = 0; i < Particles.Length; i++) 
		{
			float angleDegrees = Random.Range(0f,360f);
			SP[i] = OnCircleEdge(angleDegrees,RootD + Random.Range(0,ParticleJudder));
			EP[i] = (Random.insideUnitCircle * RootD) / 2;
			MS[i] = Random.Range(ScaleRange.x * 1,ScaleRange.y * 1);
			PS[i] = Random.Range(-7f,7f);
			GameObject G  = Instantiate(ParticlePrefab,transform.position,transform.rotation) as GameObject;
			Particles[i] = G.GetComponent<UITexture>();
			Particles[i].gameObject.transform.parent = transform;
			Particles[i].gameObject.transform.localPosition = EP[i];
			float RandomRot = Random.Range(0f,360f);
			Particles[i].gameObject.transform.localEulerAngles = new Vector3(0,0,RandomRot);
			Particles[i].gameObject.transform.localScale = Vector3.zero;
			RandomRot = Random.Range(0,1f);
			Particles[i].color = Color.Lerp(ColourMin,ColourMax,RandomRot);
		}
		Destroy (ParticlePrefab);
	}
	
	void Update ()
	{
		if (Timer < 1)
		{
			Timer += Time.deltaTime * Speed;
			float Pos = Timer;
			for (int i = 0; i < Particles.Length; i++)
			{
				Particles[i].gameObject.transform.localPosition = Vector2.Lerp(EP[i], SP[i], Pos);
				Particles[i].gameObject.transform.localScale = Vector3.Lerp(new Vector3(MS[i],MS[i],MS[i]),new Vector3(0,0,0), Pos);
				Particles[i].gameObject.transform.localEulerAngles += new Vector3(0,0,PS[i] * Time.smoothDeltaTime * 50);
			}
		} else {
			Destroy(gameObject);
		}
	}
	
	private Vector3 OnCircleEdge(float angleDegrees, float radius)
	{
		var xChange = 0f;
		var yChange = 0f;
		var angleRadians = 0f;
		angleRadians = angleDegrees * Mathf.PI / 180f;
		
		xChange = radius * Mathf.Cos(angleRadians);
		yChange = radius * Mathf.Sin(angleRadians);
		
		var returnVec = new Vector3(xChange,yChange,0);
		
		return returnVec;
	}
}
