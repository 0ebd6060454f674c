/*
 * Tints child UITextures by depth. Ticking UpdateColours makes the next selected-gizmo draw blend
 * each qualifying texture from StartColour toward EndColour, according to where its world z lies
 * between StartZ and EndZ, and then clears the flag.
 */
using UnityEngine;

public class ColourBaseTool : MonoBehaviour {
	
	private UITexture[] AllTextures;
	public Color StartColour = new Color(1,1,1,1);
	public Color EndColour = new Color(1,1,1,1);
	
	public float StartZ;
	public float EndZ;
	private float RangeZ;
	public bool UpdateColours;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	void OnDrawGizmosSelected() 
	{
		if ( UpdateColours )
		{
			UpdateTheColours();
			UpdateColours = false;
		}
		
		Gizmos.color = Color.green;
		Gizmos.DrawCube (new Vector3(0,0,StartZ),new Vector3(0.3f,0.3f,0.3f));
		Gizmos.DrawLine (new Vector3(0,0,StartZ),new Vector3(0,0,EndZ));
		
		Gizmos.DrawCube (new Vector3(0,0,EndZ),new Vector3(0.3f,0.3f,0.3f));
	}
	
	private void UpdateTheColours()
	{
		AllTextures = GetComponentsInChildren<UITexture>();
		
		RangeZ = EndZ - StartZ;
		
		for ( int A = 0; A < AllTextures.Length; A ++ )
		{
			// Only textures with StartZ < z <= EndZ and alpha above 0.5 change. For example,
			// StartZ 0, EndZ 10 and z 2.5 blend a quarter of the way toward EndColour.
			if ( AllTextures[A].gameObject.transform.position.z > StartZ )
			{
				if ( AllTextures[A].gameObject.transform.position.z <= EndZ )
				{
					if ( AllTextures[A].color.a > .5f )
					{
						float Dis = AllTextures[A].gameObject.transform.position.z - StartZ;
						
						float LerpTo = Dis / RangeZ;
						
						LerpTo = Mathf.Round( LerpTo * 100000 ) / 100000;
						
						AllTextures[A].color = Color.Lerp(StartColour, EndColour, LerpTo);
					}
				}
			}
			
		}
		
	}	
}
