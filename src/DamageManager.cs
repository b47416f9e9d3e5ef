using UnityEngine;

/// <summary>
/// Health of the player or of a soldier. Damage stops counting once hp reaches 0; a dead soldier
/// stays in the scene with hp 0, which is what UiManager's mission check counts, and its animation
/// stops so that no fire clip event shoots for it.
/// </summary>
public class DamageManager : MonoBehaviour {
	public int hp = 100;

	public void ApplyDamage (int damage) {
		if (hp <= 0) {
			return;
		}
		hp = hp > damage ? hp - damage : 0;
		if (gameObject.tag == "Player") {
			UiManager.Instance.FncPlayerHealth(hp);
		} else if (hp <= 0) {
			GetComponent<Animation>().Stop();
			if (GetComponent<EnemyMarine>()) {
				GetComponent<EnemyMarine>().IsSoldierAlive = false;
			}
			if (GetComponent<EnemyMarine1>()) {
				GetComponent<EnemyMarine1>().IsSoldierAlive = false;
			}
			UiManager.Instance.FncSoldierKilled();
		}
	}

	public void FncResetPlayerHealth () {
		hp = 100;
		UiManager.Instance.FncPlayerHealth(hp);
	}

	public void FncResetEnemyHealth () {
		hp = 100;
	}

	public void FncDeactivate () {
		gameObject.SetActive(false);
	}
}
