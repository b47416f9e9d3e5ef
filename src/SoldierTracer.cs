using UnityEngine;

public class SoldierTracer : MonoBehaviour {
	private Animator anim;
	private bool isSoldierAlive;

	private void Awake() {
		anim = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {
		// Tracers show only while the soldier has hp and the scope camera is on; both are looked
		// up again every frame.
		if(GetComponentInParent<DamageManager>().hp > 0 && GameObject.FindGameObjectWithTag("FpsCamera").GetComponent<Camera>().enabled) {
			isSoldierAlive = true;
			if(GameObject.Find("Img_Aim")) {
				GetComponent<MeshRenderer>().enabled = true;
			}
		} else {
			isSoldierAlive = false;
			GetComponent<MeshRenderer>().enabled = false;
			anim.SetBool("Play", false);
		}
	}

	//Called from SC_Damage
	public void FncDrawTracer() {
		// When the soldier is dead or the camera is off, hit calls are ignored so Update's hidden
		// state stays in place.
		if(isSoldierAlive) {
			GetComponent<MeshRenderer>().enabled = true;
			anim.SetBool("Play", true);
		}
	}

	//Called from SC_Damage
	public void FncHideTracer() {
		if(isSoldierAlive) {
			GetComponent<MeshRenderer>().enabled = false;
			anim.SetBool("Play", false);
		}
	}
	
	//Called from animation event, only for Idle animation
	public void FncAnimateTracer() {
		anim.SetBool("Play", true);
	}

	//Called from animation event, only for expanding animation
	public void FncAnimationComplete() {
		anim.SetBool("Play", false);
	}
}
