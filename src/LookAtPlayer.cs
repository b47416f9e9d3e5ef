/*
 * Turns this object toward the Player-tagged object every frame, looking the player up again on
 * Awake, OnEnable and Start.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour {
	private GameObject player;

	private void Awake() {
		player = GameObject.FindGameObjectWithTag("Player");
	}

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
	}

	private void OnEnable() {
		player = GameObject.FindGameObjectWithTag("Player");
	}

	// Update is called once per frame
	void Update () {
		transform.LookAt(player.transform.position);
	}
}
