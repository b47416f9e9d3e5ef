/*
 * Editor-only gizmo that draws a sphere on each child and a line between consecutive children, in
 * child order. It draws no closing line from last to first, though EnemyMarine1 wraps its route
 * back to the first point.
 */
using UnityEngine;

public class SoldierPath : MonoBehaviour {
	public Color RayColor = Color.white;

	private Transform[] pathPoints;

	private void OnDrawGizmos() {
		Gizmos.color = RayColor;
		pathPoints = new Transform[transform.childCount];
		for(int i = 0; i < pathPoints.Length; i++) {
			pathPoints [i] = transform.GetChild(i).GetComponent<Transform>();
			Vector3 position = pathPoints[i].position;
			Gizmos.DrawSphere(position, 0.2f);
			if(i > 0) {
				Vector3 prevPosition = pathPoints[i -1].position;
				Gizmos.DrawLine(prevPosition, position);
			}
		}
	}
}
