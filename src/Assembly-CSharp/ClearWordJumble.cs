/*
 * Lets the player clear a word made of child letters by tapping them, or by dragging over them
 * when Swiping is set. Start gives each child a LetterJumbleAlpha and fixes a hit radius. Each
 * LateUpdate marks letters near the input as tapped and tells ClearWordJumbleMusic once per
 * letter. It then fades tapped letters through LetterJumbleAlpha.UpdateColour and hides this
 * object once every letter has faded.
 */
using UnityEngine;

public class ClearWordJumble : MonoBehaviour {
	
	public UnityEngine.Camera TheCamera;
	public float FadeSpeed = 1;
	public float ScaleSpeed = 1;
	public float FloatSpeed = 1;
	private float TapRange = 40;
	private float TapRadius;
	
	private Transform[] Letters;
	private LetterJumbleAlpha[] MyAlpha;
	
	public bool Swiping = false;
	
	[Space(10)]
	public ClearWordJumbleMusic MusicControl;


	private void Start()
	{
		// GetComponentsInChildren returns this object first, so Letters[0] is the root; the name
		// check below skips it, and it would also skip a child that has the same name.
		Letters = GetComponentsInChildren<Transform>();
		
		foreach ( Transform Child in Letters )
		{
			if ( Child.gameObject.name != gameObject.name )
			{
				LetterJumbleAlpha AddScript = Child.gameObject.AddComponent<LetterJumbleAlpha>();
				
				AddScript.TY = FloatSpeed;
				AddScript.S = ScaleSpeed;
			}
		
		}
		
		// Read after the AddComponent calls so the array holds the new scripts; inactive children
		// are not included.
		MyAlpha = GetComponentsInChildren<LetterJumbleAlpha>();	
		
		// The offset is only along y, so TapRadius always equals TapRange (40). Because it is
		// compared with screen-space distances, it acts as a radius in pixels.
		Vector3 FirstLetterPos = new Vector3(Letters[0].position.x, Letters[0].position.y + TapRange, Letters[0].position.z); 
		TapRadius = Vector3.Distance(Letters[0].position, FirstLetterPos);
	}
	
	private void LateUpdate()
	{
		// Swiping tests every frame the mouse is held, so a drag clears each letter it passes.
		// Otherwise only touches that begin this frame count, or a mouse press when there are no
		// touches.
		if ( Swiping )
		{
			if ( Input.GetMouseButton(0) )
			{
				Vector2 TouchPos = (Vector2)TappedPos(Input.mousePosition);
			
				for ( int A = 0; A < MyAlpha.Length; A ++ )
				{	
					// Tapped letters are skipped, so each letter calls LetterSwiped at most once.
					if ( !MyAlpha[A].Tapped )
					{
						Vector2 LetterPos = (Vector2)TheCamera.WorldToScreenPoint(MyAlpha[A].MyPos);
			
						if ( Vector2.Distance(LetterPos, TouchPos) < TapRadius )
						{	
							MyAlpha[A].Tapped = true;
							MusicControl.LetterSwiped();
						}
					}
				}
			}
		}
		else
		{
			if ( Input.touchCount >= 1 )
			{
				Touch[] TouchArray = Input.touches;
				
				foreach ( Touch TouchControl in TouchArray )
				{
					if ( TouchControl.phase == TouchPhase.Began )
					{
						Vector3 TouchPos = TappedPos(TouchControl.position);
							
						for ( int A = 0; A < MyAlpha.Length; A ++ )
						{	
							if ( !MyAlpha[A].Tapped )
							{
								Vector3 LetterPos = TheCamera.WorldToScreenPoint(MyAlpha[A].MyPos);
				
								if ( Vector2.Distance(LetterPos, TouchPos) < TapRadius )
								{	
									MyAlpha[A].Tapped = true;
									MusicControl.LetterSwiped();
								}
							}
						}
					}
				}
			}
			else
			{
				if ( Input.GetMouseButtonDown(0) )
				{
					Vector2 TouchPos = (Vector2)TappedPos(Input.mousePosition);
					
					for ( int A = 0; A < MyAlpha.Length; A ++ )
					{	
						if ( !MyAlpha[A].Tapped )
						{
							Vector2 LetterPos = (Vector2)TheCamera.WorldToScreenPoint(MyAlpha[A].MyPos);
				
							if ( Vector2.Distance(LetterPos, TouchPos) < TapRadius )
							{	
								MyAlpha[A].Tapped = true;
								MusicControl.LetterSwiped();
							}
						}
					}
				
				}
			}
		}
		
		
		// A drops by FadeSpeed per second, so with FadeSpeed 1 a letter is gone about a second
		// after it is tapped.
		foreach ( LetterJumbleAlpha LT in MyAlpha )
		{
			if ( LT.Tapped )
			{
				if ( LT.A > 0 )
				{
					LT.A -= Time.deltaTime * FadeSpeed;
					
					LT.UpdateColour();
				}
			}
		
		}
		
		int FadedCount = 0;
		for ( int A = 0; A < MyAlpha.Length; A ++ )
		{	
			if ( MyAlpha[A].Tapped )
			{
				if ( MyAlpha[A].A <= 0 )
				{
					FadedCount ++;
				}
			}
		}
		
		// With no letters, 0 equals 0 and the object deactivates on its first LateUpdate.
		if ( FadedCount == MyAlpha.Length )
		{
			gameObject.SetActive(false);
		}
	
	}
	
	/// <summary>
	/// Returns the screen position unchanged, widened to a Vector3 with z 0.
	/// </summary>
	private Vector3 TappedPos(Vector2 InputPos)
	{
		return InputPos;
	}

}
