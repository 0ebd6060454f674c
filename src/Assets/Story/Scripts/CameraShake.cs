/*
 * Shakes the local rotation of TargetObject for a given time. Shake starts two coroutines that
 * share fields. ControllerCrt picks a new random offset about every 0.03 s, scaled by the square
 * of the remaining time. ShakeCrt adds that offset to the starting angles each frame, weighted per
 * axis by mult, and restores the starting angles once the controller stops.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour 
{
  private bool forceSet = false;
  private bool crtIsRunning = false;
  
  [HideInInspector]
  public Transform TargetObject;

  private Vector3 xmatrix = Vector3.one,  ymatrix = Vector3.one,  zmatrix = Vector3.one;
  private float followSpeed = 10000;
  private Vector3 currOffset = Vector3.zero;
  private Vector3 restAngles;
  private bool shaken = false;
  
  // Use this for initialization
  void Start () 
  {
    TargetObject = transform;
  }
  
  public void Shake(float duration, Vector3 mult)
  {
    xmatrix = new Vector3(mult.x, 0, 0);
    ymatrix = new Vector3(0, mult.y, 0);
    zmatrix = new Vector3(0, 0, mult.z);

    // A shake already under way is stopped first. If it had moved the object, its rest angles are
    // put back before the new shake records its starting angles.
    StopAllCoroutines();
    if (shaken) TargetObject.localEulerAngles = restAngles;
    
    StartCoroutine(ControllerCrt(duration));
    StartCoroutine(ShakeCrt(duration));
  }
  
  private IEnumerator ControllerCrt(float duration)
  {
    crtIsRunning = true;
    yield return 0;
    forceSet = true;
    
    var endTime = Time.time + duration;
    while(Time.time < endTime)
    {
      yield return new WaitForEndOfFrame();

      // koeff falls from 1 to 0; halfway through a 2 s shake it is 0.5, so the offset is scaled by
      // 0.25.
      var koeff = (endTime - Time.time) / duration;
      currOffset = Random.insideUnitSphere * (koeff * koeff);
      yield return new WaitForSeconds(0.03f);
      forceSet = false;
    }
    
    crtIsRunning = false;
  }
  
  private IEnumerator ShakeCrt(float duration)
  {
    yield return 0;
    
    var tr = TargetObject;
    var startAngles = tr.localEulerAngles;
    var angles = startAngles;
    restAngles = startAngles;
    shaken = true;
    
    while(crtIsRunning)
    {
      var target = startAngles + new Vector3(Vector3.Dot(xmatrix, currOffset), Vector3.Dot(ymatrix, currOffset), Vector3.Dot(zmatrix, currOffset));
      // While forceSet is true, the first target is applied at once. After that, MoveTowards
      // follows the target at up to 10000 degrees per second.
      angles = forceSet ? target : Vector3.MoveTowards(angles, target, Time.deltaTime * followSpeed);
      tr.localEulerAngles = angles;

      yield return 0;
    }
    
    tr.localEulerAngles = startAngles;
    shaken = false;
  }
}
