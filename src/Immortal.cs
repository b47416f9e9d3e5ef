/*
 * Persistent singleton: the first Immortal becomes the instance and survives scene loads, and each
 * other Immortal found in Awake is renamed and its whole GameObject destroyed.
 */
using UnityEngine;

public class Immortal : MonoBehaviour {
	
	private static Immortal instance;

	private void Awake() {
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(instance);
		}

		Immortal[] immortals = FindObjectsOfType<Immortal>();
		if(immortals.Length > 1) {
			for(int i = 0; i < immortals.Length; i++) {
				if(immortals[i] != instance) {
					immortals[i].gameObject.name = "NotInstance";
					Destroy(immortals[i].gameObject);

				}
			}
		}
	}
}
