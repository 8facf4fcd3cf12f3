/*
 * Marks one waypoint of a path in the editor and keeps the list of points it leads to. Each gizmo
 * pass draws a small marker sphere, an optional shape chosen by GizmoShape, and an arrow toward
 * every non-null linked point. Context-menu commands fill, redirect or prune LinkedPathPoints from
 * this object's siblings under the same parent, so sibling order gives the default path order. The
 * reversePath and FindConnectingSibling fields decide whether a link goes to the previous or the
 * next sibling, and whether the two ends wrap around.
 */
using UnityEngine;
using System.Collections.Generic;



public class AiPathPoints : MonoBehaviour
{
    [System.Serializable]
    public class GizmosProperties
    {

        public GizmoShapes GizmoShape = new GizmoShapes();


        public bool IsDrawGizmo = true;

        public float GizmoSize = 5;

        public Color GizmoColor = Color.white;

        public float ArrowLength = 10;

        public float ArrowHeadLength = 5;

        public float ArrowHeadAngle = 20;
    }

    public GizmosProperties GizmosData;

    /// <summary>
    /// When true, the first and last siblings link to each other and close the path into a loop.
    /// When false, an end point's link is left as it was.
    /// </summary>
    public bool FindConnectingSibling = false;

    public List<Transform> LinkedPathPoints = new List<Transform>();

    /// <summary>
    /// Sets which neighbour is picked: false means the next sibling and true the previous one. Only
    /// ReverseThePath changes it.
    /// </summary>
    private bool reversePath;

    public enum GizmoShapes
    {
        Cube,
        WireCube,
        Sphere,
        WireSphere

    }

    private void OnDrawGizmos()
    {
        OnDrawGizmosBody();
    }

    private void OnDrawGizmosBody()
    {
        CanDrawGizmos();
        MakePath();
    }

    private void CanDrawGizmos()
    {
        Gizmos.color = GizmosData.GizmoColor;
        // The small sphere is drawn even when IsDrawGizmo is false, so the point stays visible.
        Gizmos.DrawSphere(transform.position, 0.2f);
        if (GizmosData.IsDrawGizmo)
        {
            if (GizmosData.GizmoShape == GizmoShapes.Cube)
                Gizmos.DrawCube(transform.position, new Vector3(GizmosData.GizmoSize, GizmosData.GizmoSize, GizmosData.GizmoSize));
            if (GizmosData.GizmoShape == GizmoShapes.WireCube)
                Gizmos.DrawWireCube(transform.position, new Vector3(GizmosData.GizmoSize, GizmosData.GizmoSize, GizmosData.GizmoSize));
            if (GizmosData.GizmoShape == GizmoShapes.Sphere)
                Gizmos.DrawSphere(transform.position, GizmosData.GizmoSize);
            if (GizmosData.GizmoShape == GizmoShapes.WireSphere)
                Gizmos.DrawWireSphere(transform.position, GizmosData.GizmoSize);
        }

    }

    private void MakePath()
    {
        if (LinkedPathPoints != null)
        {
            for (int i = 0; i < LinkedPathPoints.Count; i++)
            {
                if (LinkedPathPoints[i] != null)
                {
                    Vector3 Direction = LinkedPathPoints[i].position - transform.position;
                    DrawArrow.ForGizmo(transform.position, Direction, Color.white, GizmosData.ArrowHeadLength, GizmosData.ArrowHeadAngle);
                }
            }
        }
    }


    [ContextMenu("Reverse The Path")]
    private void ReverseThePath()
    {
        // The direction flips even when the list does not hold exactly one link. For example, with
        // four siblings and this point at index 0, reversing links child 3 if
        // FindConnectingSibling is set; otherwise the old link is kept.
        reversePath = !reversePath;
        if (LinkedPathPoints.Count == 1)
        {
            if (reversePath)
            {
                if (transform.GetSiblingIndex() == 0)
                {
                    if (FindConnectingSibling)
                        LinkedPathPoints[0] = transform.parent.GetChild(transform.parent.childCount - 1);
                }
                else
                    LinkedPathPoints[0] = transform.parent.GetChild(transform.GetSiblingIndex() - 1);
            }
            else
            {
                if (transform.GetSiblingIndex() == (transform.parent.childCount - 1))
                {
                    if (FindConnectingSibling)
                        LinkedPathPoints[0] = transform.parent.GetChild(0);
                }
                else
                    LinkedPathPoints[0] = transform.parent.GetChild(transform.GetSiblingIndex() + 1);
            }
        }
    }

    [ContextMenu("AutoLinkWithSibilings")]
    private void AutoLinkWithOtherPoints() {

        // An empty list gets one empty slot, which the block below links from the current
        // direction.
        if (LinkedPathPoints.Count == 0 && transform.parent.childCount > 1)
            LinkedPathPoints.Add(null);

        // Only a single empty slot gets filled, and lists with real links are left alone. With no
        // other siblings the slot is removed. At a path end without FindConnectingSibling, the
        // slot stays null.
        if (LinkedPathPoints.Count == 1 && LinkedPathPoints[0] == null)
        {

            if (transform.parent.childCount > 1)
            {
                if (reversePath)
                {
                    if (transform.GetSiblingIndex() == 0)
                    {
                        if (FindConnectingSibling)
                            LinkedPathPoints[0] = transform.parent.GetChild(transform.parent.childCount - 1);
                    }
                    else
                        LinkedPathPoints[0] = transform.parent.GetChild(transform.GetSiblingIndex() - 1);
                }
                else
                {
                    if (transform.GetSiblingIndex() == (transform.parent.childCount - 1))
                    {
                        if (FindConnectingSibling)
                            LinkedPathPoints[0] = transform.parent.GetChild(0);
                    }
                    else
                        LinkedPathPoints[0] = transform.parent.GetChild(transform.GetSiblingIndex() + 1);
                }
                
            }
            else
            {
                LinkedPathPoints.Clear();
            }
        }
    }

    [ContextMenu("RemoveExtraElements")]
    private void RemoveNullElements()
    {
        // The first pass drops later duplicates and keeps each first occurrence. j steps back
        // because RemoveAt shifts the next item into slot j. For example, [A, null, A, self]
        // becomes [A, null, self], and the second pass then leaves [A].
        for (int i = 0; i < LinkedPathPoints.Count; i++)
        {
            for (int j = i + 1; j < LinkedPathPoints.Count; j++)
            {
                if (i != j)
                {
                    if (LinkedPathPoints[i] == LinkedPathPoints[j])
                    {
                        LinkedPathPoints.RemoveAt(j);
                        j--;
                    }
                }
            }
        }
        for (int i = 0; i < LinkedPathPoints.Count; i++)
        {
            // Removes empty slots and links to this point itself. Unity's overloaded equality also
            // treats destroyed transforms as null here.
            if (LinkedPathPoints[i] == null || LinkedPathPoints[i] == this.transform)
            {
                LinkedPathPoints.RemoveAt(i);
                i--;
            }

        }
    }
}
