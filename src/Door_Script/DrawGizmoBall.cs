/*
 * Empty marker; EnableWhenInRange finds or adds it to mark its range point.
 */
using UnityEngine;

public class DrawGizmoBall : MonoBehaviour {
}
