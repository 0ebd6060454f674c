/*
 * Turns one ring of a rotating-rings puzzle as the pointer is dragged around the ring's centre.
 * Setup receives the owning puzzle, the ring's index and its width, and must run before Update,
 * which reads both the sphere and the puzzle. Update starts a drag only in the frame the button
 * goes down, and only on the smallest ring under the pointer. While the button is held, each frame
 * turns this ring by the change in pointer angle, scaled by the ring's speed and limited to its
 * allowed direction, and turns dependent rings along. Releasing the button ends the drag.
 */
using UnityEngine;

public class PuzzleRingsItemCollider : MonoBehaviour 
{
  [HideInInspector]
  public bool isPressed = false;

  private PuzzleRotatingRings puzzle;
  private int index;
  private SphereCollider sphere;

  private bool dragging = false;
  private float lastAngle;

  public void Setup(PuzzleRotatingRings puzzle, int index, float width01)
  {
    this.puzzle = puzzle;
    this.index = index;

    // The clone starts with the template's radius
    sphere = GetComponent<SphereCollider>();
    // Multiplies the radius copied from the template, e.g. 200 × 0.6 = 120; a second Setup call
    // would scale it again.
    sphere.radius *= width01;
  }

  void Update () 
  {
    if(!Input.GetMouseButton(0))
    {
      isPressed = false;
      dragging = false;
      return;
    }

    if(Input.GetMouseButtonDown(0))
    {
      // Only the press frame can start a drag; a press that misses this ring leaves it idle until
      // the button is released and pressed again.
      if(sphere.enabled && !isPressed && IsPressedOnRing(Input.mousePosition))
      {
        isPressed = true;
        dragging = true;
        lastAngle = PointerAngle();
      }
      return;
    }

    if(dragging) Drag();
  }

  // Inside this ring, but not inside a smaller one lying on top of it
  private bool IsPressedOnRing(Vector2 point)
  {
    if(!Contains(point)) return false;

    foreach(var texture in puzzle.textures)
    {
      // Every ring in puzzle.textures must carry this component, already set up, or the radius
      // check fails on null. Of the rings under the point the smallest wins: with radii 60, 120
      // and 200, a press 90 units out picks the 120 ring.
      var other = texture.GetComponent<PuzzleRingsItemCollider>();
      if(other != this && other.sphere.radius < sphere.radius && other.Contains(point)) return false;
    }

    return true;
  }

  private bool Contains(Vector2 point)
  {
    Vector2 centre = Camera.main.WorldToScreenPoint(sphere.bounds.center);
    return Vector2.Distance(centre, point) < ScreenRadius();
  }

  private float ScreenRadius()
  {
    var bounds = sphere.bounds;
    Vector2 centre = Camera.main.WorldToScreenPoint(bounds.center);
    // Measured on screen from the centre to the bounds' right edge, so it follows the object's
    // scale and the camera's zoom.
    Vector2 edge = Camera.main.WorldToScreenPoint(new Vector3(bounds.max.x, bounds.center.y, bounds.center.z));
    return Vector2.Distance(centre, edge);
  }

  // Angle of the pointer around the ring's centre, in degrees, anticlockwise on screen
  private float PointerAngle()
  {
    Vector2 centre = Camera.main.WorldToScreenPoint(transform.position);
    Vector2 pointer = Input.mousePosition;
    return Mathf.Atan2(pointer.y - centre.y, pointer.x - centre.x) * Mathf.Rad2Deg;
  }

  private void Drag()
  {
    var angle = PointerAngle();
    // DeltaAngle takes the short way across the ±180 seam: going from 170 to -170 gives 20, not
    // -340.
    var change = Mathf.DeltaAngle(lastAngle, angle);
    lastAngle = angle;

    var desc = puzzle.Rings[index];
    change *= desc.RotationSpeed;

    // Clockwise turns z down, anticlockwise turns it up
    if(desc.Rotation == PuzzleRotatingRings.RotationDirection.Clockwise && change > 0) change = 0;
    if(desc.Rotation == PuzzleRotatingRings.RotationDirection.AntiClockwise && change < 0) change = 0;

    Turn(transform, change);

    foreach(var dependency in desc.Dependencies)
    {
      var direction = dependency.Rotation == PuzzleRotatingRings.DependencyRotation.Opposite ? -1f : 1f;
      // Turns ring RingNumber by the already clamped change times the dependency's speed, negated
      // for Opposite, so 1 degree at speed 2 becomes -2. The dependent ring's own direction limit
      // is not applied.
      Turn(puzzle.textures[dependency.RingNumber].transform, change * dependency.RotationSpeed * direction);
    }
  }

  private static void Turn(Transform ring, float angle)
  {
    var euler = ring.localEulerAngles;
    euler.z += angle;
    ring.localEulerAngles = euler;
  }
}
