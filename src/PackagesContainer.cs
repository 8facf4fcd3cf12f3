/*
 * Marks every transform in Packages with an editor gizmo of the chosen shape, size and colour.
 * Around each one it also draws a wire sphere of radius 20. The drawing happens only in the
 * editor, through OnDrawGizmos.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackagesContainer : MonoBehaviour 
{
	public GameObject Package;
	public float DistanceFromGround = 1.0f;

	/// <summary>
	/// Defaults to the Package tag joined to WoodLog with an underscore.
	/// </summary>
	public string PackagesName = Tags.Package + "_" + "WoodLog";
	public List<Transform> Packages = new List<Transform>();

	public bool IsDrawGizmo = true;
	public Color GizmoColor = new Color32(255,255,255,255);
	public enum GizmoShapes {Cube, WiredCube, Sphere, WiredSphere};
	public GizmoShapes GizmoShape;
	public float GizmoSize = 0.1f;


	//--------------------------------UNITY CALL BACKS-------------------------------\\
	void OnDrawGizmos ()
	{
		if(IsDrawGizmo)
		{
			Gizmos.color = GizmoColor;
			for (int i = 0; i < Packages.Count; i++)
			{
				switch (GizmoShape)
				{
					case GizmoShapes.Cube:				Gizmos.DrawCube(Packages[i].transform.position, new Vector3(GizmoSize, GizmoSize, GizmoSize));		break;
					case GizmoShapes.WiredCube:		 	Gizmos.DrawWireCube(Packages[i].transform.position, new Vector3(GizmoSize, GizmoSize, GizmoSize));	break;
					case GizmoShapes.Sphere:				Gizmos.DrawSphere(Packages[i].transform.position, GizmoSize);											break;
					case GizmoShapes.WiredSphere:		 	Gizmos.DrawWireSphere(Packages[i].transform.position, GizmoSize);										break;
				}
				// This radius-20 sphere is drawn whatever GizmoShape is set to.
				Gizmos.DrawWireSphere(Packages[i].transform.position, 20);

			}
		}
	}
	//--------------------------------UNITY CALL BACKS-------------------------------//

}
