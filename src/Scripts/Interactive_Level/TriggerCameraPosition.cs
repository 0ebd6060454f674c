/*
 * Activates while the player camera's local position lies inside AffectedArea, or outside it when
 * InsideArea is false. TryActivate is called only when that state changes. The gizmo is drawn from
 * Center, Width and Height, not from AffectedArea.
 */
using UnityEngine;

public class TriggerCameraPosition : TriggerBase
{
	public Vector2 Center = Vector2.zero;
    public Rect AffectedArea = new Rect();

    public float Width = 10f;
    public float Height = 10f;

    public bool InsideArea = true;
	
    public override void OnUpdate(LayerController layer)
    {
        if (!Application.isPlaying)
        {
            return;
        }
        
        base.OnUpdate(layer);
        
        bool activate = false;
        
        if (InsideArea)
        {
			// Rect.Contains uses only the x and y of the camera position, so z is ignored.
			activate = AffectedArea.Contains(GameData.Instance.PlayerController.PlayerCamera.transform.localPosition);
        }
        else
        {
			activate = !AffectedArea.Contains(GameData.Instance.PlayerController.PlayerCamera.transform.localPosition);
		}
        
        // Comparing first means OnTrigger fires once on each entry, not on every frame the camera
        // stays there.
        if (activate != Activated)
        {
            TryActivate(activate);
        }
    }

    public override void DrawGizmos(LayerController layer)
    {
        Gizmos.color = Color.yellow;

        Gizmos.DrawWireCube(	new Vector3(Center.x * layer.transform.lossyScale.x,  
        								   	Center.y * layer.transform.lossyScale.y, 
                                        	layer.transform.position.z), 
                             	new Vector3(Width * layer.transform.lossyScale.x, 
                    						Height * layer.transform.lossyScale.y, 1f
											));
    }

}
