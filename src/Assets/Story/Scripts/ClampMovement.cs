/*
 * Each frame, clamps local x and y to the serialized bounds. An axis whose minimum and maximum are
 * both zero is left free.
 */
using UnityEngine;

public class ClampMovement : MonoBehaviour 
{
  [SerializeField]
  private Vector2 maximum = Vector2.zero;
  [SerializeField]
  private Vector2 minimum = Vector2.zero;
  
  void Update()
  {
    var pos = transform.localPosition;
    
    if(Mathf.Abs(minimum.x) > 0 || Mathf.Abs(maximum.x) > 0) pos.x = Mathf.Clamp(pos.x, minimum.x, maximum.x);
    if(Mathf.Abs(minimum.y) > 0 || Mathf.Abs(maximum.y) > 0) pos.y = Mathf.Clamp(pos.y, minimum.y, maximum.y);
    
    transform.localPosition = pos;
  }
}
