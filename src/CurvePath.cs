using UnityEngine;

/// <summary>
/// Cubic Bezier curve from a start to an end point; the two setPoint forms place the control
/// points for the two flight shapes.
/// </summary>
public class CurvePath
{
    private Vector3 mStart;
    private Vector3 mControl1;
    private Vector3 mControl2;
    private Vector3 mEnd;

    /// <summary>
    /// Arches up: both control points lie half the distance above the ends.
    /// </summary>
    public void setPoint(Vector3 start, Vector3 end)
    {
        Vector3 up = new Vector3(0, Vector3.Distance(start, end) * 0.5f, 0);
        mStart = start;
        mControl1 = start + up;
        mControl2 = end + up;
        mEnd = end;
    }

    /// <summary>
    /// Bows to the left of the way, control points at a quarter and three quarters of it.
    /// </summary>
    public void setPoint2(Vector3 start, Vector3 end)
    {
        Vector3 way = end - start;
        Vector3 side = new Vector3(-way.y, way.x, 0) * 0.3f;
        mStart = start;
        mControl1 = start + way * 0.25f + side;
        mControl2 = start + way * 0.75f + side;
        mEnd = end;
    }

    /// <summary>
    /// Point at t (0 = start, 1 = end).
    /// </summary>
    public Vector3 CalculateBezierPoint(float t)
    {
        float u = 1 - t;
        return mStart * (u * u * u) + mControl1 * (3 * u * u * t) + mControl2 * (3 * u * t * t) + mEnd * (t * t * t);
    }
}
