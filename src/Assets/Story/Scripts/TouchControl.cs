/*
 * Turns a one-finger drag on iPhone, or a left-mouse drag elsewhere, into a panning vector for
 * each frame. Other code reads that vector through GetCurrentPanning. It is reset every frame and
 * stays zero while panning is off.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TouchControl : MonoBehaviour 
{
  public bool AllowPanning = false;
  public Vector2 PanningSpeed = new Vector2(5, 5);
  public float PanningUp = 100;
  public float PanningDown = 100;
  public float PanningRight = 300;
  public float PanningLeft = 300;

  [SerializeField]
  private float dragThreshold = 10;
  private Vector3 deltaVector = Vector3.zero;
  
  // Update is called once per frame
  void Update () 
  {
    deltaVector = Vector3.zero;
    if(!AllowPanning) return;
    if (Application.platform==RuntimePlatform.IPhonePlayer)
    {
      CheckDraggingMobile();
    }
    else
    {
      CheckDragging();
    }
  }
  
  private void CheckDraggingMobile()
  {
    if(Input.touchCount == 1)
    {
      var touch = Input.touches[0];
      if(touch.phase == TouchPhase.Moved)
      {
        // Touch moves shorter than dragThreshold pixels in a frame are ignored; the default of 10
        // is compared against a squared length of 100.
        if(touch.deltaPosition.sqrMagnitude > dragThreshold * dragThreshold)
        {
          HandlePanning(touch.deltaPosition); 
        }
      }
    }
  }
  
  private void CheckDragging()
  {
    if (Input.GetMouseButton(0))
    {
      HandlePanning(new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y")));
    }
  }

  private void HandlePanning(Vector2 deltaMove)
  {
    // The drag is inverted and scaled. x is limited to twice PanningSpeed.x either way, and y runs
    // from -PanningDown to PanningUp; a mouse Y of 1 at speed 5 gives -5.
    deltaVector.x = Mathf.Clamp(-deltaMove.x * PanningSpeed.x, -PanningSpeed.x * 2, PanningSpeed.x * 2);
    deltaVector.y = Mathf.Clamp(-deltaMove.y * PanningSpeed.y, -PanningDown, PanningUp);
    deltaVector.z = 0;
  }
  
  public Vector3 GetCurrentPanning()
  {
    return deltaVector;
  }
}
