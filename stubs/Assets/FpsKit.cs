// Stand-in for the FPS kit store package: the player's motor, input, gun and the bullet of the soldiers' Bullet prefab.
using UnityEngine;

public class FPSController : MonoBehaviour {
	public float MaxPitch = 80;
	private float pitch;

	public void Aim (Vector2 delta) {
		transform.rotation = transform.rotation * Quaternion.Euler(0, delta.x, 0);
		pitch = Mathf.Clamp(pitch - delta.y, -MaxPitch, MaxPitch);
		transform.Find("FPSmain").localRotation = Quaternion.Euler(pitch, 0, 0);
	}

	public void FncRotate () {
		transform.rotation = transform.rotation * Quaternion.Euler(0, 180, 0);
	}
}

public class FpsInput : MonoBehaviour {
}

public class Gun : MonoBehaviour {
	public int IndexZoom;
	public float[] ZoomFOVLists = { 5, 10, 20, 30 };
	public int Damage = 100;
}

public class GunHanddle : MonoBehaviour {
	public GameObject Scope;
	private Camera fpsCamera;
	private Gun gun;
	private float normalFOV;

	void Awake () {
		fpsCamera = transform.Find("FPSmain/FPSCamera").GetComponent<Camera>();
		gun = GetComponentInChildren<Gun>();
		normalFOV = fpsCamera.fieldOfView;
	}

	void Update () {
		if (Scope.activeSelf) {
			fpsCamera.fieldOfView = gun.ZoomFOVLists[(int)Mathf.Clamp(gun.IndexZoom, 0, gun.ZoomFOVLists.Length - 1)];
		}
	}

	public void Zoom () {
		if (Scope.activeSelf) {
			ZoomOut();
		} else {
			Scope.SetActive(true);
			Update();
		}
	}

	public void ZoomOut () {
		Scope.SetActive(false);
		fpsCamera.fieldOfView = normalFOV;
	}

	public void Shoot () {
		RaycastHit hit;
		if (Physics.Raycast(fpsCamera.transform.position, fpsCamera.transform.forward, out hit) && hit.collider.GetComponentInParent<DamageManager>()) {
			hit.collider.GetComponentInParent<DamageManager>().ApplyDamage(gun.Damage);
		}
	}
}

public class Bullet : MonoBehaviour {
	public float Speed = 100;
	public int Damage = 25;

	void Update () {
		RaycastHit hit;
		float step = Speed * Time.deltaTime;
		if (Physics.Raycast(transform.position, transform.forward, out hit, step)) {
			if (hit.collider.GetComponentInParent<DamageManager>()) {
				hit.collider.GetComponentInParent<DamageManager>().ApplyDamage(Damage);
			}
			Destroy(gameObject);
		} else {
			transform.position += transform.forward * step;
		}
	}
}
