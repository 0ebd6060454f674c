/*
 * Holds the control points of a chain of cubic bezier curves, each end point shared with the next
 * curve, and returns points on any one curve.
 */
using System.Collections.Generic;
using UnityEngine;

// A path of cubic bezier curves: p0, c, c, p1, c, c, p2 ...
public class BezierPath
{
    public int SEGMENTS_PER_CURVE = 10;

    public int curveCount;

    List<Vector3> controlPoints = new List<Vector3>();

    public void SetControlPoints(List<Vector3> newControlPoints)
    {
        controlPoints.Clear();
        controlPoints.AddRange(newControlPoints);

        // Integer division drops a partial tail: 7 points make 2 curves, 6 make 1, and a single
        // point makes 0.
        curveCount = (controlPoints.Count - 1) / 3;
    }

    public Vector3 CalculateBezierPoint(int curveIndex, float t)
    {
        int nodeIndex = curveIndex * 3;

        Vector3 p0 = controlPoints[nodeIndex];
        Vector3 p1 = controlPoints[nodeIndex + 1];
        Vector3 p2 = controlPoints[nodeIndex + 2];
        Vector3 p3 = controlPoints[nodeIndex + 3];

        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;

        // Cubic Bernstein form, with t running from 0 at p0 to 1 at p3; curveIndex must be below
        // curveCount or the list read throws.
        return uu * u * p0 + 3 * uu * t * p1 + 3 * u * tt * p2 + tt * t * p3;
    }
}
