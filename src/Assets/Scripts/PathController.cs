/*
 * Builds a chain of Bezier curves, one between each pair of consecutive nodes, and answers where
 * points lie on it. RecacheNodes turns the nodes' local positions and tangent handles into
 * world-space control points and hands them to BezierPath. It then measures each curve by
 * sampling. PointOn and PointOnSprite read that cache and rebuild it first when it is missing. The
 * cached fields are not serialized, so Awake and the lazy null checks rebuild them after loading.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class PathController : MonoBehaviour
{
    [HideInInspector]
    public List<BezierElement> Bezier = new List<BezierElement>();

    [System.NonSerialized]
    public BezierPath CachedBezier;
    /// <summary>
    /// Approximate length of each curve, where index i is the curve from node i to node i + 1; it
    /// stays null until the first rebuild.
    /// </summary>
    List<float> cachedLengths;
    public List<float> CachedLengths
    {
        get
        {
            if (cachedLengths == null)
            {
                RecacheNodes();
            }

            return cachedLengths;
        }
    }

    [System.NonSerialized]
    public float CachedTotalLength;

    void Awake()
    {
        RecacheNodes();
    }

    /// <summary>
    /// Maps a distance along the whole path to a point. It walks the cached lengths until the
    /// running total reaches the distance, then uses the remainder as t within that curve. With
    /// lengths 10 and 30, a length of 25 passes the first total of 10 and stops at curve 1 with a
    /// total of 40, giving t = (25 - 10) / 30 = 0.5.
    /// </summary>
    public Vector3 PointOn(float length)
    {
        if (CachedBezier == null)
        {
            RecacheNodes();
        }

        // Clamping keeps the search ending on an existing curve rather than running past the last
        // one.
        length = Mathf.Clamp(length, 0, CachedTotalLength);

        float total = 0;
        float curveLength = 0;
        int index = 0;

        for (index = 0; index < cachedLengths.Count; index++)
        {
            curveLength = cachedLengths[index];
            total += curveLength;

            if (length <= total)
            {
                break;
            }
        }

        var t = (length - (total - curveLength)) / curveLength;

        return CachedBezier.CalculateBezierPoint(index, t);
    }

    /// <summary>
    /// Passes the curve index and t straight through, with no length conversion.
    /// </summary>
    public Vector3 PointOnSprite(int spriteIndex, float percent)
    {
        if (CachedBezier == null)
        {
            RecacheNodes();
        }

        return CachedBezier.CalculateBezierPoint(spriteIndex, percent);
    }

    public void RecacheNodes()
    {
        var tranform = transform;
        var controlPoints = new List<Vector3>();

        // The first node adds only its position. Each later node adds the previous node's outgoing
        // handle, its own incoming handle and its position, so n nodes give 3n - 2 control points.
        for (int i = 0; i < Bezier.Count; i++)
        {
            var el = Bezier[i];

            if (i == 0)
            {
                controlPoints.Add(tranform.TransformPoint(el.Position));
            }
            else
            {
                var prev = Bezier[i - 1];

                controlPoints.Add(tranform.TransformPoint(prev.NextTangent));
                controlPoints.Add(tranform.TransformPoint(el.PrevTangent));
                controlPoints.Add(tranform.TransformPoint(el.Position));
            }
        }

        CachedBezier = new BezierPath();
        CachedBezier.SetControlPoints(controlPoints);

        cachedLengths = new List<float>();
        CachedBezier.SEGMENTS_PER_CURVE = 20;

        for (int i = 0; i < CachedBezier.curveCount; i++)
        {
            var accuratePoints = new List<Vector3>();

            // Each curve gets 101 samples, or 100 chords; the summed chord lengths come out
            // slightly below the true curve length.
            for (int j = 0; j <= 100; j++)
            {
                accuratePoints.Add(CachedBezier.CalculateBezierPoint(i, j / 100f));
            }

            float lengthSum = 0;
            var prevPoint = accuratePoints[0];

            for (int j = 1; j < accuratePoints.Count; j++)
            {
                lengthSum += (accuratePoints[j] - prevPoint).magnitude;
                prevPoint = accuratePoints[j];
            }

            cachedLengths.Add(lengthSum);
        }

        CachedTotalLength = 0;
        foreach (var len in cachedLengths)
        {
            CachedTotalLength += len;
        }
    }

    [System.Serializable]
    public class BezierElement
    {
        public Vector3 Position;

        public bool UseTangents = true;

        public Vector3 PrevTangentDelta = new Vector3(0, 0, 0);
        public Vector3 NextTangentDelta = new Vector3(0, 0, 0);

        public bool StopsCamera = true;

        public string Name = "New Node";

        public List<LayerController> Layers = new List<LayerController>();

        /// <summary>
        /// When UseTangents is off, both handles collapse onto Position.
        /// </summary>
        public Vector3 PrevTangent { get { return UseTangents ? Position + PrevTangentDelta : Position; } }
        public Vector3 NextTangent { get { return UseTangents ? Position + NextTangentDelta : Position; } }
    }
}
