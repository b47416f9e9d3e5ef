/*
 * Draws an editor gizmo at this object's position in the chosen colour and size, a cube for Box
 * and a sphere for Capsule or Sphere, and hides all direct children when play starts.
 */
using UnityEngine;

public class  DrawGizmo: MonoBehaviour {
	public GizmoStyles GizmoStyle = GizmoStyles.Sphere;
	public Color GizmoColor = Color.white;
	public float GizmoRadius = 3f;
	
	void Start () {
				for(int i=0;i<transform.childCount;i++){
					transform.GetChild(i).gameObject.SetActive(false);
				}
	}
	
	void OnDrawGizmos() {
			Gizmos.color = GizmoColor;
		
			
		switch(GizmoStyle) {
			case GizmoStyles.Box:
				Gizmos.DrawCube(transform.position,new Vector3(GizmoRadius,GizmoRadius,GizmoRadius));
				break;
			case GizmoStyles.Capsule:
				Gizmos.DrawSphere(transform.position,GizmoRadius);
				break;
			case GizmoStyles.Sphere:
				Gizmos.DrawSphere(transform.position,GizmoRadius);
				break;
		}
	}

}
