/*
 * Spawns MaxParticle copies of a prefab as children at random points within half a circle's radius
 * of the centre. It then moves each one out to a point on the circle while it shrinks from full
 * size to nothing, and destroys this object when done. The radius is the prefab's distance from
 * this object plus up to ParticleJudder per particle. Start fills parallel per-particle arrays and
 * destroys the template, and Update drives all particles from one linear progress value.
 */
using UnityEngine;

public class MagicanTeliOut : MonoBehaviour
{
	// Simple Script to Setup a 2D Particle System
	public GameObject ParticlePrefab;
	public int MaxParticle = 50;
	UITexture[] Particles;
	float[] SpinSpeeds;
	Vector2 [] EdgePositions;
	Vector2 [] InnerPositions;
	float[] FullScales;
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
		SpinSpeeds = new float[MaxParticle];
		EdgePositions = new Vector2[MaxParticle];
		InnerPositions = new Vector2[MaxParticle];
		FullScales = new float[MaxParticle];
		float RootD = Vector2.Distance(transform.localPosition,ParticlePrefab.transform.localPosition);
		for (int i = 0; i < Particles.Length; i++) 
		{
			float angleDegrees = Random.Range(0f,360f);
			EdgePositions[i] = OnCircleEdge(angleDegrees,RootD + Random.Range(0,ParticleJudder));
			InnerPositions[i] = (Random.insideUnitCircle * RootD) / 2;
			FullScales[i] = Random.Range(ScaleRange.x,ScaleRange.y);
			SpinSpeeds[i] = Random.Range(-7f,7f);
			GameObject G  = Instantiate(ParticlePrefab,transform.position,transform.rotation) as GameObject;
			Particles[i] = G.GetComponent<UITexture>();
			Particles[i].gameObject.transform.parent = transform;
			Particles[i].gameObject.transform.localPosition = InnerPositions[i];
			float RandomRot = Random.Range(0f,360f);
			Particles[i].gameObject.transform.localEulerAngles = new Vector3(0,0,RandomRot);
			// Scale starts at zero, but the first Update sets it to nearly full size because
			// progress is still near 0.
			Particles[i].gameObject.transform.localScale = Vector3.zero;
			float ColourBlend = Random.Range(0,1f);
			Particles[i].color = Color.Lerp(ColourMin,ColourMax,ColourBlend);
		}
		Destroy (ParticlePrefab);
	}
	
	void Update ()
	{
		if (Timer < 1)
		{
			Timer += Time.deltaTime * Speed;
			// Progress is linear in Timer, which reaches 1 after 1/Speed seconds, so a Speed of 2
			// ends in half a second. Speed stays fixed here, and Lerp clamps any overshoot past 1.
			float Pos = Timer;
			for (int i = 0; i < Particles.Length; i++)
			{
				Particles[i].gameObject.transform.localPosition = Vector2.Lerp(InnerPositions[i], EdgePositions[i], Pos);
				Particles[i].gameObject.transform.localScale = Vector3.Lerp(new Vector3(FullScales[i],FullScales[i],FullScales[i]),new Vector3(0,0,0), Pos);
				Particles[i].gameObject.transform.localEulerAngles += new Vector3(0,0,SpinSpeeds[i] * Time.smoothDeltaTime * 50);
			}
		} else {
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Converts an angle in degrees and a radius into an XY point, so 0 degrees and radius 5 give
	/// (5, 0, 0).
	/// </summary>
	private Vector3 OnCircleEdge(float angleDegrees, float radius)
	{
		var xChange = 0f;
		var yChange = 0f;
		var angleRadians = 0f;
		angleRadians = angleDegrees * Mathf.Deg2Rad;
		
		xChange = radius * Mathf.Cos(angleRadians);
		yChange = radius * Mathf.Sin(angleRadians);
		
		var returnVec = new Vector3(xChange,yChange,0);
		
		return returnVec;
	}
}
