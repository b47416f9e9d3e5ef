// Stand-in for the minimap store package: a soldier's minimap icon and its colour.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour {
	public Color IconColor = Color.white;
	public Color IconColorWarned = Color.yellow;
	public Color IconColorAlert = Color.red;
	private Color iconColor;

	public void FncCreateIcon () {
		iconColor = IconColor;
	}

	public void FncUpdateColor (Color color) {
		iconColor = color;
	}
}
