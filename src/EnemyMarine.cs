/*
 * Runs one enemy soldier's behaviour each frame. Awake sorts the model's animation clips into
 * name-based lists, and Start fixes one random clip of each kind. Update then shoots and alerts
 * nearby comrades while the player is detected, keeps facing the player for up to five seconds
 * once lost, and otherwise wanders or idles. Movement goes through the CharacterController with
 * gravity kept by hand in fallvelocity. WarnOtherSoldiers lets soldiers change each other's
 * CanSoldierMove, and FncReset returns one to its saved start state.
 */
using UnityEngine;
using System.Collections.Generic;


public class EnemyMarine : MonoBehaviour {
				
				public EnemyType UnitType;
				public bool IsSoldierAlive = true;
				
				public bool CanSoldierMove = true;
				public bool IsPlayerDetected = false;
				public bool IsSoldierWarned = false;
				public bool IsPlayerLost = false;
				
				
				public float PlayerDetectDistance = 50;
				public float ComradeWarnDistance = 10;
				
				float distanceFromPlayer;
				float timeSincePlayerLastSeen;
				
				int soldierWarnState = Values.SoldierCannotSeePlayer;
				
				GameObject player;
				GameObject[] enemySoldiers;
				Animation animation;
				
				Vector3 startPos;
				Quaternion startRot;
				float startSpeed;
				
				
				/// <summary>
				/// Filled in Awake by substring match, so a clip can sit in several lists: a name
				/// containing Crouch Idle also contains Idle and lands in both idleAnims and
				/// crouchIdleAnims.
				/// </summary>
				List<string> idleAnims = new List<string> ();
				List<string> walkAnims = new List<string> ();
				List<string> runAnims = new List<string> ();
				List<string> crouchIdleAnims = new List<string> ();
				List<string> fireAnims = new List<string> ();
				
				/// <summary>
				/// Drawn once in Start and not redrawn by FncReset, so a soldier keeps the same
				/// clip of each kind.
				/// </summary>
				int randIdleAnim;
				int randWalkAnim;
				int randRunAnim;
				int randCrouchIdleAnim;
				int randFireAnim;
				
				public GameObject EnemyRoute;
				
				public GameObject Bullet;
				public GameObject EnemyBulletSpawner;
				bool isShootingOn = true;
				public float LifeTimeBullet;
				public int Spread = 10;
				public Vector2 Offset = Vector2.zero;
				
				
				//For moving the solider
				
				public float GravityMult = 1;
				/// <summary>
				/// Rate at which moveDirection blends toward the target direction; with Slip 10 and
				/// a 0.02 s frame the Lerp factor is 0.2, closing a fifth of the gap per frame.
				/// </summary>
				public float Slip = 10;
				public float Speed = 2;
				float fallvelocity;
				Vector3 moveDirection;
				public float DistanceToGround = 0.1f;
				
				
				public Transform Myself;
				public AudioClip[] footstepSound;
				public int AnimationState;
				public Vector3 targetPosition;
				/// <summary>
				/// Counts frames, not seconds: each wander call decrements it by one, and a new
				/// target is drawn once it reaches 0.
				/// </summary>
				public int timethink;
				CharacterController characterController;
				bool isGrounded;
				
				
				

				void Awake () {
								foreach(AnimationState state in GetComponent<Animation>()){
									
												if(state.name.Contains("Idle"))
														idleAnims.Add (state.name);
												
												if(state.name.Contains("Walk"))
														walkAnims.Add (state.name);
												
												if(state.name.Contains("Run"))
														runAnims.Add (state.name);
												
												if(state.name.Contains("Crouch Idle"))
														crouchIdleAnims.Add (state.name);
												
												if(state.name.Contains("Firing1"))
														fireAnims.Add (state.name);
												
												
								}
								startPos = transform.position;
								startRot = transform.rotation;
								startSpeed = Speed;
								timethink = 0;
								
								// Looked up once; ShootAtPlayer, LookForPlayer and
								// WarnOtherSoldiers dereference player, so a Player-tagged object
								// must exist when this soldier awakes.
								player = GameObject.FindGameObjectWithTag ("Player");
				}

				// Use this for initialization
				void Start () {
								if(Myself==null)
												Myself = gameObject.transform;
								
								characterController = GetComponent<CharacterController> ();
								animation = GetComponent<Animation> ();
								
								
								
								
								// Integer Random.Range excludes the maximum, so each index lies in
								// 0..Count-1; an empty list yields 0 and the idle lookup below
								// then throws, so the model needs at least one clip whose name
								// contains Idle.
								randIdleAnim = Random.Range (0, idleAnims.Count);
								randWalkAnim = Random.Range (0, walkAnims.Count);
								randRunAnim = Random.Range (0, runAnims.Count);
								randCrouchIdleAnim = Random.Range (0, crouchIdleAnims.Count);
								randFireAnim =  Random.Range (0, fireAnims.Count);
								
								animation.PlayQueued (idleAnims [randIdleAnim]);
								
								
				}

				// Update is called once per frame
				void Update () {
								// A detected, not lost player means shoot and warn comrades; a
								// lost one means face it and count time; otherwise an unwarned
								// soldier wanders or idles. A warned soldier without detection
								// takes no branch here.
								if (IsSoldierAlive) {
												if (IsPlayerDetected) {
																if (IsPlayerLost == false){
																				PlayerDetected ();
																}else{
																				LookForPlayer();
																				timeSincePlayerLastSeen += Time.deltaTime;
																				
																				// After more than 5 s, about 300 frames at 60 fps,
																				// detection is dropped and the timer restarts;
																				// IsPlayerLost stays true, so a later detection goes
																				// straight back to this lost branch.
																				if(timeSincePlayerLastSeen>5){
																								timeSincePlayerLastSeen=0;
																								IsPlayerDetected = false;
																				}
																}
												
												} else {
																if(IsSoldierWarned == false){
																				if(UnitType==EnemyType.Patrol)	{
																								if(CanSoldierMove==true){
																												if(EnemyRoute==null){
																																UpdateOrg();
																												}else{
																																UpdateFollowPath();
																												}
																								}else{
																												
																												// A frozen soldier idles and no Move is called this
																												// frame, so it neither walks nor has gravity
																												// applied.
																												animation.CrossFade(idleAnims[randIdleAnim],0.3f);
																												moveDirection = Vector3.zero;
																								}
																				}else{
																								if(CanSoldierMove==true){
																												UpdateStationary();
																								}else{
																												animation.CrossFade(idleAnims[randIdleAnim],0.3f);
																												moveDirection = Vector3.zero;
																								}
																				}
																}
												}


								}
				}
				
				void UpdateBody(){
								
								if (IsSoldierAlive) {
												switch(soldierWarnState){
																case Values.SoldierCannotSeePlayer:
																				UpdatePlayerUndetected ();
																				break;
																case Values.SoldierWarned:
																				UpdateSoldierWarned ();
																				break;
																case Values.SoldierSeePlayer:
																				UpdatePlayerDetected ();
																				break;
																default:
																				break;
																}

						  }
				}
				
				void UpdateOrg(){
								
								// New wander goal once the countdown runs out: x and z in
								// -200..199, held for 100..499 frames, with AnimationState 0
								// (walk) or 1 (idle).
								if(timethink<=0){
												targetPosition = new Vector3(Random.Range(-200,200),0,Random.Range(-200,200));
												timethink = Random.Range(100,500);
												AnimationState = Random.Range(0,2);
								}else{
												timethink--;
								}
										
										
								
								isGrounded = GroundChecking();
								
								// Flattening the target to the soldier's own height keeps the look
								// rotation a pure yaw and the walk horizontal.
								targetPosition.y = transform.position.y;
								
								Quaternion lookAtTargetRotation = Quaternion.LookRotation((targetPosition - transform.position).normalized);
								// With a 0.02 s frame the factor is 0.1, turning a tenth of the
								// remaining angle per frame.
								transform.rotation = Quaternion.Lerp(transform.rotation, lookAtTargetRotation, Time.deltaTime*5);
								
								switch (AnimationState) {
										case 0:
												animation.CrossFade(walkAnims [randWalkAnim], 0.3f);
												Vector3 targetDir = (targetPosition - transform.position).normalized;
												moveDirection = Vector3.Lerp (moveDirection, targetDir, Time.deltaTime * Slip);
												break;
												
										case 1:
												animation.CrossFade(idleAnims [randIdleAnim], 0.3f);
												moveDirection = Vector3.zero;
												break;
								}
								
								moveDirection.y = fallvelocity;
								
								
								characterController.Move(moveDirection * Speed * Time.deltaTime);
								
								
								// Gravity builds at 90 × GravityMult per second while airborne and
								// resets on ground, using isGrounded sampled before this frame's
								// Move. Speed scales the fall too: one airborne 0.02 s frame makes
								// fallvelocity -1.8, and with Speed 2 the next Move drops 0.072
								// units.
								if(!isGrounded)
												fallvelocity -= 90* GravityMult * Time.deltaTime;
								else
												fallvelocity = 0;
				
				
				}
				
				/// <summary>
				/// Same choice as Update's undetected branch, but only Patrol and Stationary act;
				/// any other EnemyType does nothing.
				/// </summary>
				void UpdatePlayerUndetected(){
								if(UnitType==EnemyType.Patrol)	{
												if(CanSoldierMove==true){
																if(EnemyRoute==null){
																				UpdateOrg();
																}else{
																				UpdateFollowPath();
																}
												}else{
																
																animation.CrossFade(idleAnims[randIdleAnim],0.3f);
																moveDirection = Vector3.zero;
												}
								}else if(UnitType == EnemyType.Stationary)	{
												if(CanSoldierMove==true){
																UpdateStationary();
												}else{
																animation.CrossFade(idleAnims[randIdleAnim],0.3f);
																moveDirection = Vector3.zero;
												}
								}
				}
				
				/// <summary>
				/// Mirrors Update's lost-player branch: keep facing the player and clear detection
				/// after more than 5 s.
				/// </summary>
				void UpdateSoldierWarned(){
								LookForPlayer();
								timeSincePlayerLastSeen += Time.deltaTime;
								
								if(timeSincePlayerLastSeen>5){
												timeSincePlayerLastSeen=0;
												IsPlayerDetected = false;
								}
				}
				
				void UpdatePlayerDetected(){
							PlayerDetected ();
				}
				
				void UpdateFollowPath(){
								
				}
				void UpdateStationary(){
								
								if(timethink<=0){
												targetPosition = new Vector3(Random.Range(-200,200),0,Random.Range(-200,200));
												timethink = Random.Range(100,500);
												// Random.Range(1,2) yields only 1, so each new
												// target selects the idle case: the soldier stays in
												// place and just turns toward the random point.
												AnimationState = Random.Range(1,2);
								}else{
												timethink--;
								}
								
								
								
								isGrounded = GroundChecking();
								
								targetPosition.y = transform.position.y;
								
								Quaternion lookAtTargetRotation = Quaternion.LookRotation((targetPosition - transform.position).normalized);
								transform.rotation = Quaternion.Lerp(transform.rotation, lookAtTargetRotation, Time.deltaTime*5);
								
								switch (AnimationState) {
										case 0:
										animation.CrossFade(walkAnims [randWalkAnim], 0.3f);
										Vector3 targetDir = (targetPosition - transform.position).normalized;
										moveDirection = Vector3.Lerp (moveDirection, targetDir, Time.deltaTime * Slip);
										break;
										
										case 1:
										
										animation.CrossFade(idleAnims [randIdleAnim], 0.3f);
										moveDirection = Vector3.zero;
										break;
								}
								
								moveDirection.y = fallvelocity;
								
								
								characterController.Move(moveDirection * Speed * Time.deltaTime);
								
								
								if(!isGrounded)
										fallvelocity -= 90* GravityMult * Time.deltaTime;
								else
										fallvelocity = 0;
								
				}

				void OnDrawGizmos() {
								Gizmos.color = Color.green;
								Gizmos.DrawWireSphere (transform.position, ComradeWarnDistance);
				}

				/// <summary>
				/// True when the CharacterController reported ground on its last Move, or a
				/// downward ray from the collider's bounds centre hits within DistanceToGround +
				/// 0.1; false without a Collider.
				/// </summary>
				public bool GroundChecking () {
								if (GetComponent<Collider> ()) {
												if (characterController.isGrounded)
																return true;
						
												RaycastHit hit;
												if (Physics.Raycast (GetComponent<Collider> ().bounds.center, -Vector3.up, out hit, DistanceToGround + 0.1f)) {
																return true;
												}
										
								}
								return false;
				}
				
				void PlayerDetected(){
								ShootAtPlayer ();
								WarnOtherSoldiers ();
				}

				void WarnOtherSoldiers () {
								enemySoldiers = GameObject.FindGameObjectsWithTag ("Enemy");
								for (int i=0; i<enemySoldiers.Length; i++) {
												if (enemySoldiers [i] != gameObject) {
																float distance = Vector3.Distance (transform.position, enemySoldiers [i].transform.position);
																Debug.Log ("Warned " + distance);
																// Strict less-than: with ComradeWarnDistance 10, a
																// comrade 9.5 away is turned toward the player and
																// frozen, one exactly 10 away is released. Comrades
																// that already detect the player are left alone.
																if (distance < ComradeWarnDistance) {
																				Debug.Log ("Warned " + enemySoldiers [i].name);
																				if (enemySoldiers [i].GetComponent<EnemyMarine> () != null) {
																								if (enemySoldiers [i].GetComponent<EnemyMarine> ().IsPlayerDetected == false) {
																												enemySoldiers [i].transform.LookAt (player.transform.position);
																												enemySoldiers [i].GetComponent<EnemyMarine> ().CanSoldierMove = false;
																												Debug.Log ("Warned Player no: " + enemySoldiers [i].name);
																								}
																				}
																		
																		
																} else {
																				// Since this runs every frame, each comrade beyond
																				// the radius gets CanSoldierMove set back to true,
																				// including one LookForPlayer had frozen.
																				if (enemySoldiers [i].GetComponent<EnemyMarine> () != null) {
																								enemySoldiers [i].GetComponent<EnemyMarine> ().CanSoldierMove = true;
																				}
																}
												}
								}
				}				
				
				void TakeCover () {
				
								// The goal comes from scene objects found by name; the name test
								// runs second, so it overrides the tag test when both match.
								if (gameObject.tag == "Enemy") {
												targetPosition = GameObject.Find ("Sphere (1)").transform.position;
								}
								
								if (gameObject.name == "US Marine_Low-Prefab") {
												targetPosition = GameObject.Find ("Sphere (2)").transform.position;

								}
								
								// Distance is measured before y is flattened, so height difference
								// counts toward the 1-unit arrival threshold; on arrival the
								// soldier shoots instead of running.
								if (Vector3.Distance (transform.position, targetPosition) > 1) {
												isGrounded = GroundChecking ();
												
												targetPosition.y = transform.position.y;
												
												Quaternion lookAtTargetRotation = Quaternion.LookRotation ((targetPosition - transform.position).normalized);
												transform.rotation = Quaternion.Lerp (transform.rotation, lookAtTargetRotation, Time.deltaTime * 5);
												
												animation.CrossFade (runAnims [randRunAnim], 0.3f);
												Vector3 targetDir = (targetPosition - transform.position).normalized;
												moveDirection = Vector3.Lerp (moveDirection, targetDir, Time.deltaTime * Slip);
												
												moveDirection.y = fallvelocity;
												
												
												characterController.Move (moveDirection * Speed * 3 * Time.deltaTime);
												
												
												if (!isGrounded)
																fallvelocity -= 90 * GravityMult * Time.deltaTime;
												else
																fallvelocity = 0;
								} else {
												ShootAtPlayer ();
								}
				}	
				
				void ShootAtPlayer(){
								// Body and spawner are re-aimed on every call, but only the first
								// call after a reset starts the fire clip, since isShootingOn
								// stays false until FncReset.
								transform.LookAt (player.transform.position);
								EnemyBulletSpawner.transform.LookAt (player.transform.position);
								if(isShootingOn){
												isShootingOn = false;
												animation.CrossFade(fireAnims [randFireAnim], 0.3f);
												// At speed 0.1 the clip plays ten times slower, so a
												// 1 s firing clip lasts 10 s.
												animation[fireAnims [randFireAnim]].speed = 0.1f;
								}

								moveDirection = Vector3.zero;
				
				
				}

				void LookForPlayer () {
								transform.LookAt (player.transform.position);
								// Needs at least one child transform; movement stays frozen until
								// WarnOtherSoldiers or FncReset sets CanSoldierMove again.
								transform.GetChild (0).LookAt (player.transform.position);
								CanSoldierMove = false;
								
				}	

				public void FncFireEnemyBullet () {
								if(Bullet)
								{
									Vector3 pos=EnemyBulletSpawner.transform.position;
									GameObject bulletObject=(GameObject)Instantiate(Bullet,pos, EnemyBulletSpawner.gameObject.transform.rotation);
									// Offset is added before the whole vector is scaled by 0.001.
									// With Spread 10 and zero Offset each component is an integer
									// in -10..9, adding at most 0.01 to the unit forward, a tilt
									// of about half a degree per axis; only the direction of the
									// sum matters.
									bulletObject.transform.forward=EnemyBulletSpawner.transform.forward+new Vector3(Random.Range(-Spread,Spread)+Offset.x
																																												,Random.Range(-Spread,Spread)+Offset.y
																																												,Random.Range(-Spread,Spread))*0.001f;
									Destroy(bulletObject,LifeTimeBullet);
								}
									
				
				}
				
				public void FncReset(){
								GetComponent<bl_MiniMapItem>().FncCreateIcon();
								timethink = 0;
								transform.position = startPos;
								transform.rotation = startRot;
								Speed = startSpeed;
								timethink = 0;
								// Leaves IsSoldierWarned, timeSincePlayerLastSeen, fallvelocity
								// and moveDirection as they were, and keeps the clips drawn in
								// Start.
								IsSoldierAlive = true;
								IsPlayerDetected = false;
								CanSoldierMove = true;
								isShootingOn = true;
								IsPlayerLost = false;
								timethink = 0;

								// Runs one step of its own movement at once so a new target is
								// chosen straight after the reset, since timethink is 0.
								UpdatePlayerUndetected();
				}

}
