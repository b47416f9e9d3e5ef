/*
 * Drives one enemy soldier each frame through three warn states: not seeing the player, warned,
 * and seeing the player. UpdateBody applies gravity through the CharacterController first. While
 * the soldier is alive, it then dispatches on soldierWarnState: an undetected soldier wanders,
 * follows its route or idles in place; a warned one faces the player until a cooldown runs out; an
 * alerted one raycasts from its EyeSight child and either shoots and alerts nearby comrades or
 * drops back to warned. The state is mostly pushed in from outside through FncSoldierWarnState, by
 * EyeSight and by other soldiers. Animation clip names are sorted into lists in Awake, and one
 * random clip of each kind is picked in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyMarine1 : MonoBehaviour {
	#region Code Start
	//Check Function FncSoldierWarnState to see how to warn soldier
	public int SoldierWarnState {
		get { return soldierWarnState; }
	}
	
	[SeparatorAttribute ("Custom Variables")]
	public EnemyType1 UnitType;
	/// <summary>
	/// Parent whose children, in child order, are the patrol waypoints; when null, a Patrol soldier
	/// wanders randomly instead.
	/// </summary>
	public Transform EnemyRoute;
	/// <summary>
	/// OnEnable indexes this with Random.Range(0, Length), so it must hold at least one material.
	/// </summary>
	public Material[] SoldierMaterials;
	public GameObject Bullet;
	/// <summary>
	/// Aimed at the player in ShootAtPlayer; its position and forward seed every bullet in
	/// FncFireEnemyBullet.
	/// </summary>
	public GameObject EnemyBulletSpawner;
	public bool IsPlayerDetected;
	/// <summary>
	/// Besides mirroring the warned state, this flag drives the cooldown timer in UpdateBody and
	/// makes WarnOtherSoldiers skip this soldier.
	/// </summary>
	public bool IsSoldierWarned;
	public bool IsGrounded;
	public bool CanDrawGizmos;

	private GameObject player;
	private GameObject[] enemySoldiers;
	private new Animation animation;
	private bool isShootingOn;
	private float distanceFromPlayer;
	/// <summary>
	/// Seconds spent with IsSoldierWarned set; UpdateSoldierWarned compares it to ComradeWarnTime,
	/// and UpdateBody clears it past twice that.
	/// </summary>
	private float timeTillAlertCoolDown;
	//Warn level : 0 - Normal, 1 - Warn, 2 - Alert
	private int soldierWarnState = Values.SoldierCannotSeePlayer;
	/// <summary>
	/// Filled by substring match in Awake, so one clip can land in several lists: a name containing
	/// "Crouch Idle" also contains "Idle" and joins idleAnims.
	/// </summary>
	private List<string> idleAnims = new List<string>();
	private List<string> walkAnims = new List<string>();
	private List<string> runAnims = new List<string>();
	private List<string> crouchIdleAnims = new List<string>();
	private List<string> fireAnims = new List<string>();
	//Animation: 0 - Walking, 1 - Idle
	private int animationState;
	private Vector3 startPos;
	private Quaternion startRot;
	private float startSpeed;
	/// <summary>
	/// Indices picked once by SelectRandomAnimations; only randFireAnim is picked again, each time
	/// shooting starts.
	/// </summary>
	private int randIdleAnim;
	private int randWalkAnim;
	private int randRunAnim;
	private int randCrouchIdleAnim;
	private int randFireAnim;
	/// <summary>
	/// Grows negative at 90 * GravityMult per second while airborne, resets to 0 on ground, and is
	/// copied into moveDirection.y.
	/// </summary>
	private float fallvelocity;
	/// <summary>
	/// Shared by gravity, wandering, path following and shooting; each writer overwrites or lerps
	/// the value left by the last.
	/// </summary>
	private Vector3 moveDirection;
	
	public Transform Myself;
	public AudioClip[] footstepSound;
	/// <summary>
	/// Random wander target within -200..199 on X and Z; its Y is replaced with the soldier's own
	/// height every frame.
	/// </summary>
	public Vector3 targetPosition;
	/// <summary>
	/// Counts frames, not seconds, until the next random decision; refilled with 100..499 because
	/// the int Random.Range excludes its maximum.
	/// </summary>
	public int timethink;

	[SeparatorAttribute ("Original Variables")]
	public float GravityMult = 1;
	/// <summary>
	/// Lerp rate for moveDirection, and for rotation along a route; at 60 fps the default 10 closes
	/// about a sixth of the gap per frame.
	/// </summary>
	public float Slip = 10;
	public float Speed = 1.5f;
	/// <summary>
	/// The fallback ground ray in GroundChecking is this plus 0.1 long, measured from the
	/// collider's center rather than its bottom.
	/// </summary>
	public float DistanceToGround = 0.1f;

	private CharacterController characterController;
	private bool isGrounded;
	/// <summary>
	/// Read from EnemyRoute in Start; curPathPoint indexes it and wraps back to 0 after the last
	/// point.
	/// </summary>
	private Transform[] pathPoints;
	private int curPathPoint;
	private int nextWayPoint;

	/// <summary>
	/// Horizontal distance at which the current waypoint counts as reached.
	/// </summary>
	public float DistFromTargetWayPoint = 1;
	public Vector2 Offset = Vector2.zero;
	public bool IsSoldierAlive = true;
	public float LifeTimeBullet = 4;
	/// <summary>
	/// Read by EyeSight in its Start to scale the vision trigger.
	/// </summary>
	public float PlayerDetectDistance = 50;
	public float ComradeWarnDistance = 10;
	/// <summary>
	/// Seconds a warned soldier keeps facing the player before it returns to the cannot-see state.
	/// </summary>
	public float ComradeWarnTime = 5;
	/// <summary>
	/// Per-axis bullet jitter; with 10, each axis gets -10..9 (int Range excludes the maximum),
	/// scaled by 0.001 to at most 0.01 added to the unit forward.
	/// </summary>
	public int Spread = 10;

	void Awake () {
		// Enumerating the Animation component yields one AnimationState per clip on it.
		foreach(AnimationState state in GetComponent<Animation>()) {
			if(state.name.Contains("Idle")) {
				idleAnims.Add(state.name);
			}
			if(state.name.Contains("Walk")) {
				walkAnims.Add(state.name);
			}
			if(state.name.Contains("Run")) {
				runAnims.Add(state.name);
			}
			if(state.name.Contains("Crouch Idle")) {
				crouchIdleAnims.Add(state.name);
			}
			if(state.name.Contains("Firing1")) {
				fireAnims.Add(state.name);
			}
		}

		// The start pose and speed are captured before any movement so that FncReset can restore
		// them.
		startPos = transform.position;
		startRot = transform.rotation;
		startSpeed = Speed;

		timethink = 0;

		player = GameObject.FindGameObjectWithTag("Player");
	}

	void OnEnable () {
		// One index is shared by all three renderers so body, equipment and helmet get the same
		// material each time the object is enabled.
		int i = Random.Range(0, SoldierMaterials.Length);
		transform.FindChild("marine_body_low").GetComponent<Renderer>().material = SoldierMaterials[i];
		transform.FindChild("marine_eq_low").GetComponent<Renderer>().material = SoldierMaterials[i];
		transform.FindChild("marine_helmet_low").GetComponent<Renderer>().material = SoldierMaterials[i];
	}
		
	// Use this for initialization
	void Start () {
		if(Myself == null) {
			Myself = this.gameObject.transform;
		}

		// These components are cached here, and the animation lists must already be filled by
		// Awake, because SelectRandomAnimations and PlayQueued index into them; idleAnims must not
		// be empty.
		characterController = GetComponent<CharacterController>();
		animation = GetComponent<Animation>();
		SelectRandomAnimations();
		animation.PlayQueued(idleAnims[randIdleAnim]);

		// Without a route, pathPoints stays null and only UpdateOrg is used for patrolling.
		if(EnemyRoute != null) {
			GetPathPoints();
		}
		GetComponent<bl_MiniMapItem>().FncCreateIcon();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateBody();
	}

	private void UpdateBody() {
		// Gravity runs even for a dead soldier, so bodies still drop; only the AI below is gated
		// by IsSoldierAlive.
		IsGrounded = isGrounded = GroundChecking();
		//Falling
		if(!isGrounded) {
			// The vertical step is also multiplied by Speed in Move: after one second airborne
			// with GravityMult 1, fallvelocity is -90 and the default Speed 1.5 moves 135 units
			// per second downward.
			fallvelocity -= 90f * GravityMult * Time.deltaTime;
			moveDirection.y = fallvelocity;
			characterController.Move(moveDirection * Speed * Time.deltaTime);
		} else {
			fallvelocity = 0;
		}

		if(IsSoldierAlive) {
			//Stops warning timer after ComradeWarnTime * 2
			if(IsSoldierWarned) {
				timeTillAlertCoolDown += Time.deltaTime;
				// With ComradeWarnTime 5, UpdateSoldierWarned returns the soldier to the
				// cannot-see state at 5 s, but the flag stays set until 10 s, so comrades cannot
				// warn it again in that gap.
				if(timeTillAlertCoolDown > ComradeWarnTime * 2) {
					timeTillAlertCoolDown = 0;
					IsSoldierWarned = false;
				}
			}

			// The minimap icon colour is reapplied every frame to match the current state.
			switch(soldierWarnState) {
				case Values.SoldierCannotSeePlayer:
					GetComponent<bl_MiniMapItem>().FncUpdateColor(GetComponent<bl_MiniMapItem>().IconColor);
					UpdatePlayerUndetected();
					IsPlayerDetected = false;
					isShootingOn = false;
					break;
				case Values.SoldierWarned:
					GetComponent<bl_MiniMapItem>().FncUpdateColor(GetComponent<bl_MiniMapItem>().IconColorWarned);
					UpdateSoldierWarned();
					IsPlayerDetected = false;
					IsSoldierWarned = true;
					isShootingOn = false;
					break;
				case Values.SoldierSeePlayer:
					GetComponent<bl_MiniMapItem>().FncUpdateColor(GetComponent<bl_MiniMapItem>().IconColorAlert);
					UpdatePlayerDetected();
					IsPlayerDetected = true;
					// Clearing the flag stops the cooldown timer without zeroing it, so a later
					// warning resumes from the old count.
					IsSoldierWarned = false;
					break;
			}
		}
	}

	private void UpdateOrg() {
		if(timethink <= 0)
		{ //Time to think
			//Change movement
			targetPosition = new Vector3(Random.Range(-200,200),0,Random.Range(-200,200));
			timethink = Random.Range(100,500);
			// The int Range excludes 2, so this picks 0 (walk) or 1 (idle) with equal odds.
			animationState = Random.Range(0, 2);
		}else
		{//Otherwise
			timethink--;
		}

		// Flattening the target to the soldier's height keeps LookRotation to a pure turn and the
		// move direction horizontal.
		targetPosition.y = transform.position.y;
		
		//Look to Direction
		Quaternion newDir = Quaternion.LookRotation((targetPosition - transform.position).normalized);
		transform.rotation = Quaternion.Lerp(transform.rotation, newDir, Time.deltaTime * 5 );
		
		//Moving
		switch(animationState) {
			case 0:
				animation.CrossFade(walkAnims[randWalkAnim], 0.3f);
				Vector3 targetDir = (targetPosition - transform.position).normalized;
				moveDirection = Vector3.Lerp(moveDirection, targetDir, Time.deltaTime * Slip);
				break;
			case 1:
				animation.CrossFade(idleAnims[randIdleAnim], 0.3f);
				moveDirection = Vector3.zero;
				break;
			}

		// Gravity is written back after the horizontal lerp so the lerp does not damp the fall.
		moveDirection.y = fallvelocity;
		//Slide Control : lerp/slerp
		characterController.Move(moveDirection * Speed * Time.deltaTime);
	}

	private void UpdatePlayerUndetected() {
		if(UnitType == EnemyType1.Patrol) {
			if(EnemyRoute == null) {
				UpdateOrg();
			} else {
				UpdateFollowPathSmoothRot();
			} 
		} else if(UnitType == EnemyType1.Stationary) {
			UpdateStationary();
		}
	}

	
	private void UpdateSoldierWarned() {
		//Soldier doesn't get player location, they'll go back to normal state after a while
		if(timeTillAlertCoolDown < ComradeWarnTime) {
			LookForPlayer();
		} else {
			soldierWarnState = Values.SoldierCannotSeePlayer;
			IsPlayerDetected = false;
		}
	}
	
	private void UpdatePlayerDetected() {
		// An EyeSight component must exist in the children, because it is looked up here with no
		// null check.
		Vector3 direction = player.transform.position - GetComponentInChildren<EyeSight>().transform.position;
		RaycastHit hit;
		// The ray has no length limit; if it hits nothing, the state stays alert and nothing else
		// happens this frame.
		if (Physics.Raycast(GetComponentInChildren<EyeSight>().transform.position, direction, out hit)) {
			if (hit.transform.tag == "Player") {
				PlayerDetected();
			} else {
				// Any collider between eye and player demotes the soldier to warned, and EyeSight
				// can raise it back to alert on a later frame.
				soldierWarnState = Values.SoldierWarned;
			}
		}
	}

	//================================== UPDATES THAT ARE TO BE USED ==================================//

	//Load all the path points to pathpoints array
	private void GetPathPoints() {
		// Child order defines route order, matching the order SoldierPath draws in the editor.
		pathPoints = new Transform[EnemyRoute.childCount];
		for(int i = 0; i < pathPoints.Length; i++) {
			pathPoints [i] = EnemyRoute.GetChild(i).GetComponent<Transform>();
		}
	}

	private void UpdateFollowPathSmoothRot() {
		//Lerp rotation toward path points
		Vector3 targetPos = new Vector3(pathPoints [curPathPoint].transform.position.x, 0, pathPoints [curPathPoint].transform.position.z);
		targetPos.y = transform.position.y;
		Quaternion newDir = Quaternion.LookRotation((targetPos - transform.position).normalized);
		transform.rotation = Quaternion.Lerp(transform.rotation, newDir, Time.deltaTime * Slip );

		// Only X and Z are compared, so waypoints placed above or below the ground still count as
		// reached within DistFromTargetWayPoint.
		if(Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(pathPoints[curPathPoint].position.x, 0, pathPoints[curPathPoint].position.z)) <= DistFromTargetWayPoint) { //touches current target
			curPathPoint++; //go to next target
			// With three points the visiting order is 0, 1, 2, 0, 1, and so on, looping forever.
			if(curPathPoint >= pathPoints.Length){ //last target
				curPathPoint = 0; //then goes back to the 1st point (index 0)
			}
		}

		//Slide control
		Vector3 targetDir = (targetPos - transform.position).normalized;
		moveDirection = Vector3.Lerp(moveDirection, targetDir, Time.deltaTime * Slip);
		characterController.Move(moveDirection * Speed * Time.deltaTime);
		animation.CrossFade(walkAnims [randWalkAnim], 0.3f);
	}

	void UpdateFollowPathInstantRot() {
		//Instant change of rotation towards path point
		transform.LookAt (EnemyRoute.GetChild(nextWayPoint));
		transform.Translate (Vector3.forward * Speed * Time.deltaTime);
		animation.CrossFade(walkAnims [randWalkAnim], 0.3f);
		
		float distance = Vector3.Distance (transform.position, EnemyRoute.transform.GetChild(nextWayPoint).position);
		if(distance < DistFromTargetWayPoint) {
			nextWayPoint++;
		}
		if(nextWayPoint >= EnemyRoute.childCount) {
			nextWayPoint = 0;
		}
	}
	
	private void UpdateStationary() {
		if(timethink <= 0)
		{ //Time to think
			//Change movement
			targetPosition = new Vector3(Random.Range(-200,200),0,Random.Range(-200,200));
			timethink = Random.Range(100,500);
			// Random.Range(1, 2) can only return 1, so a stationary soldier turns toward a new
			// random point every 100..499 frames but never walks.
			animationState = Random.Range(1, 2);
		}else
		{//Otherwise
			timethink--;
		}

		targetPosition.y = transform.position.y;
		
		//Look to Direction
		Quaternion newDir = Quaternion.LookRotation((targetPosition - transform.position).normalized);
		transform.rotation = Quaternion.Lerp(transform.rotation, newDir, Time.deltaTime * 5 );
		
		//Moving
		switch(animationState) {
			case 0:
				animation.CrossFade(walkAnims[randWalkAnim], 0.3f);
				Vector3 targetDir = (targetPosition - transform.position).normalized;
				moveDirection = Vector3.Lerp(moveDirection, targetDir, Time.deltaTime * Slip);
				break;
			case 1:
				animation.CrossFade(idleAnims[randIdleAnim], 0.3f);
				moveDirection = Vector3.zero;
				break;
		}

		moveDirection.y = fallvelocity;
		//Slide Control : lerp/slerp
		characterController.Move(moveDirection * Speed * Time.deltaTime);
	}

	private void OnDrawGizmos() {
		if(CanDrawGizmos) {
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere(transform.position, ComradeWarnDistance);
		}
	}

	/// <summary>
	/// Returns true when the controller reports ground, or when the short downward ray hits
	/// something; it returns false when there is no Collider.
	/// </summary>
	public bool GroundChecking() {
		if(GetComponent<Collider>()) {
			if(characterController.isGrounded) {
				return true;
			} else {
				RaycastHit hit;
				if(Physics.Raycast(GetComponent<Collider>().bounds.center, -Vector3.up, out hit, DistanceToGround + 0.1f)) {
					return true;
				}
			}
		}
		return false;
	}


	//================================== PLAYER IS DETECTED ==================================//
	
	//=== PLAYER RELATED ===//
	private void PlayerDetected() {
		// Runs on every frame that the alert-state raycast reaches the player, so comrades are
		// rescanned every frame.
		ShootAtPlayer();
		WarnOtherSoldiers();
	}
	
	private void ShootAtPlayer() {
		// LookAt turns the whole body, pitch included, toward the player.
		transform.LookAt(player.transform.position);
		EnemyBulletSpawner.transform.LookAt(player.transform.position);
		// isShootingOn is cleared in the cannot-see and warned branches and in FncReset, so a new
		// fire clip is rolled each time the soldier reacquires the player.
		if(!isShootingOn) {
			isShootingOn = true;
			// fireAnims needs at least one clip whose name contains "Firing1", or the index below
			// throws.
			randFireAnim = Random.Range(0, fireAnims.Count);
			animation.CrossFade(fireAnims[randFireAnim], 0.3f);
			// Plays the chosen fire clip at a tenth of its normal rate.
			animation[fireAnims[randFireAnim]].speed = 0.1f;
		}
		// Zeroing here lets movement ease back up from rest when the soldier returns to
		// patrolling.
		moveDirection = Vector3.zero;
	}

	 //=== SOLDIER RELATED ===//
	//If player detected, soldier will warn other soldiers within warning radius
	//Requires other soldier unit to have EnemyMarine1 script
	private void WarnOtherSoldiers() {
		enemySoldiers = GameObject.FindGameObjectsWithTag("Enemy");
		for(int i = 0; i < enemySoldiers.Length; i++) {
			if(enemySoldiers[i] != this.gameObject) {
				float distBtwSoldiers = Vector3.Distance(transform.position, enemySoldiers[i].transform.position);
				// Only a comrade in the cannot-see state, not in cooldown and within range is
				// warned; with 10, one at 8 units is warned, while one at 12 units or one already
				// alert is untouched; warned soldiers never warn others in turn.
				if(distBtwSoldiers < ComradeWarnDistance && enemySoldiers[i].GetComponent<EnemyMarine1>() != null && enemySoldiers[i].GetComponent<EnemyMarine1>().SoldierWarnState == Values.SoldierCannotSeePlayer && !enemySoldiers[i].GetComponent<EnemyMarine1>().IsSoldierWarned) {
					enemySoldiers[i].GetComponent<EnemyMarine1>().FncSoldierWarnState(Values.SoldierWarned);
				}
			}
		}
	}
	
	private void TakeCover() {
	}

	private void LookForPlayer() {
		animation.CrossFade(idleAnims [randIdleAnim], 0.3f);
		// A warned soldier idles while facing the player's current position, even without line of
		// sight.
		transform.LookAt(player.transform.position);
	}

	//=== MISC RELATED ===//
	private void SelectRandomAnimations() {
		// Each index lies in [0, Count); an empty list yields 0, which only fails once that list
		// is indexed.
		randIdleAnim = Random.Range(0, idleAnims.Count);
		randWalkAnim = Random.Range(0, walkAnims.Count);
		randRunAnim = Random.Range(0, runAnims.Count);
		randCrouchIdleAnim = Random.Range(0, crouchIdleAnims.Count);
		randFireAnim = Random.Range(0, fireAnims.Count);
	}
	
	//=== CALLED FROM ANIMATION ===//
	public void FncFireEnemyBullet() {
		// Without a Bullet prefab the event does nothing.
		if(Bullet) {
			Vector3 position = EnemyBulletSpawner.transform.position;
			GameObject bulletObject = (GameObject)Object.Instantiate(Bullet, position, EnemyBulletSpawner.gameObject.transform.rotation);
			// The bullet starts with the spawner's rotation, then its forward is replaced with the
			// jittered direction; Offset shifts the X and Y jitter before the 0.001 scale.
			bulletObject.transform.forward = EnemyBulletSpawner.transform.forward + new Vector3(Random.Range(-Spread, Spread) + Offset.x, Random.Range(-Spread, Spread) + Offset.y, Random.Range(-Spread, Spread)) * 0.001f;
			Destroy(bulletObject, LifeTimeBullet);
		}
	}

	//=== SOLDIER RESET ===//
	public void FncReset() {
		// Restores pose, speed and the cannot-see state; fallvelocity, moveDirection,
		// IsSoldierWarned and the cooldown timer keep their values, and the idle clip index is not
		// rerolled.
		GetComponent<bl_MiniMapItem>().FncCreateIcon();
		curPathPoint = 0;
		timethink = 0;
		transform.position = startPos;
		transform.rotation = startRot;
		Speed = startSpeed;
		timethink = 0;
		IsSoldierAlive = true;
		IsPlayerDetected = false;
		isShootingOn = false;
		soldierWarnState = Values.SoldierCannotSeePlayer;
		animation.PlayQueued(idleAnims[randIdleAnim]);
		timethink = 0;
	}

	//Called by comrades to warn soldier
	public void FncSoldierWarnState(int warnState) {
		// Accepts any int; a value matching none of the three Values constants makes UpdateBody's
		// switch skip all behaviour.
		soldierWarnState = warnState;
	}
	#endregion
}
