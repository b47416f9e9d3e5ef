/*
 * Vision trigger on a soldier's child that feeds detection into whichever parent script it finds.
 * Start scales the trigger from the parent's PlayerDetectDistance and turns the MeshCollider off
 * when the GameManager deactivates enemy sight. Detection comes from a fixed 20-unit proximity
 * check each frame, plus trigger enter and stay events that need an unblocked ray to the player.
 * Leaving the trigger resets the parent.
 */
using UnityEngine;

public class EyeSight : MonoBehaviour {
	private GameObject player;
	private Vector3 forwardDirection;
	private float soldierEyeSightRange;
	private float timeSincePlayerLastSeen;
	private EnemyMarine enemyMarineScript;
	private EnemyMarine1 enemyMarine1Script;

	private void Awake() {
		player = GameObject.FindGameObjectWithTag("Player");
	}

	private void OnEnable() {
		player = GameObject.FindGameObjectWithTag("Player");
		// The GameController lookup runs again on every enable, so the sight setting applies to
		// reused objects as well as new ones.
		if(GameObject.FindGameObjectWithTag("GameController") != null && GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>().DeactivateEnemySight) {
			GetComponent<MeshCollider>().enabled = false;
		}
	}

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		enemyMarineScript = gameObject.GetComponentInParent<EnemyMarine>();
		enemyMarine1Script = gameObject.GetComponentInParent<EnemyMarine1>();

		//Enemy script one and two doesn't have the same variable, so get it from the script if not none 
		if(enemyMarineScript != null) {
			// When both parent scripts exist, the EnemyMarine1 value below overwrites this one.
			soldierEyeSightRange = enemyMarineScript.PlayerDetectDistance;
		} 
		if(enemyMarine1Script != null) {
			soldierEyeSightRange = enemyMarine1Script.PlayerDetectDistance;
		} 

		// X and Y become twice the range and Z equals it; a range of 50 gives a scale of (100,
		// 100, 50).
		transform.localScale = new Vector3(soldierEyeSightRange * 2, soldierEyeSightRange * 2, soldierEyeSightRange);

		//Turn off enemy sight (mesh collider)
		if(GameManager.Instance.DeactivateEnemySight) {
			GetComponent<MeshCollider>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		//Detect player within 20 range
		if(enemyMarineScript != null) {
			float distToPlayer = Vector3.Distance(enemyMarineScript.gameObject.transform.position, player.transform.position);
			// This proximity check ignores walls and still runs when the sight collider is
			// disabled.
			if(distToPlayer < 20) {
				enemyMarineScript.IsPlayerDetected = true;
			}


		}

		if(enemyMarine1Script != null) {
			float distToPlayer = Vector3.Distance(enemyMarine1Script.gameObject.transform.position, player.transform.position);
			if(distToPlayer < 20) {
				// Setting alert every frame re-raises a soldier that UpdatePlayerDetected demoted
				// to warned because its ray was blocked.
				enemyMarine1Script.FncSoldierWarnState(Values.SoldierSeePlayer);
			}
		}
	}
	
	private void OnTriggerStay(Collider other) {
		if(other.tag == "Player") {
			Vector3 direction = player.transform.position - transform.position;
			RaycastHit hit;
			if (Physics.Raycast(transform.position, direction, out hit)) {
				Debug.DrawLine (transform.position, hit.point, Color.blue);
				// Only an unblocked first hit counts; the red line overdraws the blue one to show
				// a clear sightline.
				if(hit.transform.tag == "Player") {
					Debug.DrawLine (transform.position, hit.point, Color.red);
					if(enemyMarineScript != null) {
						enemyMarineScript.IsPlayerDetected = true;
					}
					if(enemyMarine1Script != null) {
						enemyMarine1Script.FncSoldierWarnState(Values.SoldierSeePlayer);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Same check as OnTriggerStay, covering the frame on which the player first enters.
	/// </summary>
	private void OnTriggerEnter(Collider other) {
		if(other.tag == "Player") {
			Vector3 direction = player.transform.position - transform.position;
			RaycastHit hit;
			if (Physics.Raycast(transform.position, direction, out hit)) {
				Debug.DrawLine (transform.position, hit.point, Color.blue);
				if(hit.transform.tag == "Player") {
					Debug.DrawLine (transform.position, hit.point, Color.red);
					if(enemyMarineScript != null) {
						enemyMarineScript.IsPlayerDetected = true;
					}
					if(enemyMarine1Script != null) {
						enemyMarine1Script.FncSoldierWarnState(Values.SoldierSeePlayer);
					}
				}
			}
		}
	}

	//Exits get called when player goes out of trigger
	private void OnTriggerExit(Collider other) {
		if(other.tag == "Player") {
			if(enemyMarineScript != null) {
				enemyMarineScript.IsPlayerDetected = false;
			}
			if(enemyMarine1Script != null) {
				// Exit jumps straight to cannot-see, skipping the warned phase, though the 20-unit
				// check can raise it again.
				enemyMarine1Script.FncSoldierWarnState(Values.SoldierCannotSeePlayer);
			}
		}
	}
}
