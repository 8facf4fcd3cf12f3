/*
 * Draws the editor path formed by this object's children in sibling order: a sphere of
 * PathPointRadius at each child, and a line from each child back to the one before it.
 */
using UnityEngine;

public class AiPath : MonoBehaviour {

    public Color RayColor = Color.white;
    private Transform[] pathPoints;
    public float PathPointRadius = 1;


    private void OnDrawGizmos()
    {
        Gizmos.color = RayColor;
        pathPoints = new Transform[transform.childCount];
        for (int i = 0; i < pathPoints.Length; i++)
        {
            pathPoints[i] = transform.GetChild(i).GetComponent<Transform>();
            Vector3 CurrentPoint = pathPoints[i].position;
            Gizmos.DrawSphere(CurrentPoint, PathPointRadius);
            if (i > 0) { 
            Vector3 PreviousPoint = pathPoints[i-1].position;
            Gizmos.DrawLine(PreviousPoint, CurrentPoint);
            }
        }
    }
}
