// Stand-in for the DrawArrow gizmo helper: an arrow as a ray with two head strokes.
using UnityEngine;

public static class DrawArrow
{
    public static void ForGizmo(Vector3 pos, Vector3 direction, Color color, float arrowHeadLength, float arrowHeadAngle)
    {
        Gizmos.color = color;
        Gizmos.DrawRay(pos, direction);
        Vector3 back = -direction.normalized * arrowHeadLength;
        Gizmos.DrawRay(pos + direction, Quaternion.AngleAxis(arrowHeadAngle, Vector3.up) * back);
        Gizmos.DrawRay(pos + direction, Quaternion.AngleAxis(-arrowHeadAngle, Vector3.up) * back);
    }
}
