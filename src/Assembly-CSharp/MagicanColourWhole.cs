/*
 * Acts on all child UI2DSprites, inactive ones included. Ticking a flag makes the next
 * selected-gizmo draw apply MagicanColour, or raise or lower every depth by one, and then clears
 * the flag.
 */
using UnityEngine;

public class MagicanColourWhole : MonoBehaviour {
	
	private UI2DSprite[] AllTextures;
	public bool UpdateColours;
	public bool PushForward;
	public bool PushBack;
	
	public Color MagicanColour = new Color(1,1,1,1);
	
	void OnDrawGizmosSelected() 
	{
		// Only one action runs per draw, checked in the order colour, forward, back; other ticked
		// flags wait for later draws.
		if ( UpdateColours )
		{
			UpdateTheColours();
			UpdateColours = false;
		}
		else if ( PushForward )
		{
			UpdatePushForward();
			PushForward = false;
		}
		else if ( PushBack )
		{
			UpdatePushBack();
			PushBack = false;
		}
		
	}
	
	private void UpdateTheColours()
	{
		AllTextures = GetComponentsInChildren<UI2DSprite>(true);
		
		for ( int A = 0; A < AllTextures.Length; A ++ )
		{
			AllTextures[A].color = MagicanColour;
		}
		
	}	
	
	private void UpdatePushForward()
	{
		AllTextures = GetComponentsInChildren<UI2DSprite>(true);
		
		for ( int A = 0; A < AllTextures.Length; A ++ )
		{
			AllTextures[A].depth ++;
		}
		
	}	
	
	private void UpdatePushBack()
	{
		AllTextures = GetComponentsInChildren<UI2DSprite>(true);
		
		for ( int A = 0; A < AllTextures.Length; A ++ )
		{
			AllTextures[A].depth --;
		}
		
	}	
}
