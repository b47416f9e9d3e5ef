/*
 * Tests enemy behaviour through the running scene: shooting the player, the alert states and icon
 * colours, warnings between comrades, line of sight, patrol and wander movement, bullet lifetime,
 * materials, reset, the EnemyMarine variant, kill tracers and editor gizmos. Icon reads the
 * private iconColor field by reflection, and the state checks likewise read private fields. Most
 * tests load a level chosen for one layout and then advance time with Run or single Host.Frame
 * calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoldierTests : GameTest {
	static EnemyMarine1 Marine1 (string name) {
		return Get<EnemyMarine1>(name);
	}

	static Color Icon (string name) {
		return (Color)Field(Get<bl_MiniMapItem>(name), "iconColor");
	}

	[Fact]
	public void EnemyBulletsLowerThePlayersHealthAndTheBar () {
		Load(Scenes.Scene1, 1);
		Run("wait 0.5");
		// After half a second one hit has cost 25 hp and the bar has dropped to 0.75. No Bullet
		// object remains afterwards, so bullets are removed when they hit.
		Assert.Equal(75, Get<DamageManager>("Player").hp);
		Assert.Equal(0.75f, Get<UnityEngine.UI.Image>("Img_HealthFg").fillAmount);
		Assert.Empty(Object.FindObjectsOfType<Bullet>());
	}

	[Fact]
	public void AKilledSoldierStopsFiring () {
		Load(Scenes.Scene1, 1);
		Run("wait 0.5");
		Get<DamageManager>("Soldier (1)").ApplyDamage(100);
		// Eleven more seconds with no further hp loss shows that the dead soldier's firing loop
		// has stopped.
		Run("wait 11");
		Assert.Equal(75, Get<DamageManager>("Player").hp);
	}

	[Fact]
	public void ASoldierThatSeesThePlayerFiresAndWarnsItsComradeWhoCalmsDown () {
		Load(Scenes.Scene1, 1);
		// State 2 means firing with a red icon and state 1 means warned with a yellow icon. After
		// four seconds the comrade goes back to 0 and a white icon, but it keeps IsSoldierWarned.
		Assert.Equal(2, Marine1("Soldier (1)").SoldierWarnState);
		Assert.Equal(1, Marine1("Soldier (2)").SoldierWarnState);
		Assert.Equal(Color.red, Icon("Soldier (1)"));
		Assert.Equal(Color.yellow, Icon("Soldier (2)"));
		Assert.Equal("Firing1", Field(Get<Animation>("Soldier (1)"), "playing").ToString());
		Run("wait 4");
		Assert.Equal(0, Marine1("Soldier (2)").SoldierWarnState);
		Assert.Equal(Color.white, Icon("Soldier (2)"));
		Assert.True(Marine1("Soldier (2)").IsSoldierWarned);
	}

	[Fact]
	public void AWarnMissesAComradeOutsideTheRadiusOrAlreadyWarned () {
		Load(Scenes.Scene1, 1);
		Run("wait 4");
		// A 10-unit move along z takes the comrade outside the radius shown by the green wire
		// sphere in GizmosDrawMarkersRoutesAndWarnRadii.
		Marine1("Soldier (2)").transform.position += new Vector3(0, 0, 10);
		Run("wait 7");
		Assert.Equal(0, Marine1("Soldier (2)").SoldierWarnState);
		Marine1("Soldier (2)").transform.position -= new Vector3(0, 0, 10);
		// Back inside the radius, the IsSoldierWarned flag alone is enough to stop a second
		// warning.
		Marine1("Soldier (2)").IsSoldierWarned = true;
		Host.Frame();
		Assert.Equal(0, Marine1("Soldier (2)").SoldierWarnState);
	}

	[Fact]
	public void TheSightConeSeesThePlayerUnlessCoverBlocksTheRay () {
		Load(Scenes.Scene1);
		Get<MeshCollider>("EyeSight").enabled = true;
		// The cover sits between the player and the soldier, so the sight cone reaches the player
		// while the raycast is blocked by the box.
		Find("Player").transform.position = new Vector3(0, 1, 58);
		GameObject cover = new GameObject("Cover", typeof(BoxCollider));
		cover.transform.position = new Vector3(0, 1, 70);
		cover.GetComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		Run("wait 0.2");
		Assert.Equal(0, Marine1("Soldier (1)").SoldierWarnState);
		cover.SetActive(false);
		Run("wait 0.2");
		Assert.Equal(2, Marine1("Soldier (1)").SoldierWarnState);
		cover.SetActive(true);
		Get<MeshCollider>("EyeSight").enabled = false;
		Run("wait 0.2");
		// Losing sight after being seen leaves the soldier in the warned state 1, not the calm
		// state 0.
		Assert.Equal(1, Marine1("Soldier (1)").SoldierWarnState);
	}

	[Fact]
	public void PatrolsItsRouteInALoopWandersWithoutOneAndStandsWhenStationary () {
		Load(Scenes.Scene1, 3);
		EnemyMarine1 patrol = Marine1("Soldier (1)"), wanderer = Marine1("Soldier (2)");
		Vector3 start = patrol.transform.position;
		// A large think timer keeps the wanderer from picking a new target, so it goes on heading
		// for the target set here.
		SetField(wanderer, "timethink", 1000);
		SetField(wanderer, "animationState", 0);
		wanderer.targetPosition = new Vector3(320, 0, 0);
		Vector3 wanderStart = wanderer.transform.position;
		Run("wait 2");
		Assert.True(patrol.transform.position.x > start.x + 2 && patrol.transform.position.z == start.z);
		Assert.True(wanderer.transform.position.z < wanderStart.z - 2);
		SetField(patrol, "curPathPoint", 3);
		// Standing on route point 3 with index 3 must wrap the index to 0, so the route loops. The
		// three route lines in the gizmo test fit four points, 0 to 3.
		patrol.transform.position = patrol.EnemyRoute.GetChild(3).position;
		Host.Frame();
		Assert.Equal(0, (int)Field(patrol, "curPathPoint"));
		Load(Scenes.Scene1, 4);
		Vector3 guard = Marine1("Soldier (1)").transform.position;
		Run("wait 3");
		Assert.Equal(guard, Marine1("Soldier (1)").transform.position);
		for (int fall = 0; fall < 2; fall++) {
			Marine1("Soldier (1)").transform.position = guard + Vector3.up * 3;
			Host.Frame();
			Host.Frame();
			// Raised 3 units, the stationary guard settles 0.3 units lower within two frames. The
			// second pass, after a one-second rest, shows this happens again and not just once.
			Assert.Equal(2.7f, Marine1("Soldier (1)").transform.position.y, 3);
			Run("wait 1");
		}
	}

	[Fact]
	public void EnemyBulletsSpreadAndGoAfterTheirLifetime () {
		Load(Scenes.Scene1);
		EnemyMarine1 soldier = Marine1("Soldier (1)");
		// Turned away from the player, so that no bullet hits it before its lifetime ends.
		soldier.transform.rotation = Quaternion.identity;
		for (int i = 0; i < 5; i++) {
			soldier.FncFireEnemyBullet();
		}
		Bullet[] bullets = Object.FindObjectsOfType<Bullet>();
		Assert.Equal(5, bullets.Length);
		// At least one of the five bullets differs from the spawner's forward direction, so a
		// spread is applied to each shot.
		Assert.Contains(bullets, b => b.transform.forward != soldier.EnemyBulletSpawner.transform.forward);
		Run("press Btn_Rotate", "wait 3.9");
		// The bullets are still there at about 3.9 s and gone 0.2 s later, so their lifetime falls
		// inside that window.
		Assert.Equal(5, Object.FindObjectsOfType<Bullet>().Length);
		Run("wait 0.2");
		Assert.Empty(Object.FindObjectsOfType<Bullet>());
	}

	[Fact]
	public void EachSoldierWearsOneUniformOnAllPieces () {
		Load(Scenes.Scene1);
		EnemyMarine1 soldier = Marine1("Soldier (1)");
		Material body = soldier.transform.Find("marine_body_low").GetComponent<Renderer>().material;
		Assert.Contains(body, soldier.SoldierMaterials);
		// Assert.Same needs the same material instance on the body, equipment and helmet, and not
		// merely equal values.
		Assert.Same(body, soldier.transform.Find("marine_eq_low").GetComponent<Renderer>().material);
		Assert.Same(body, soldier.transform.Find("marine_helmet_low").GetComponent<Renderer>().material);
	}

	[Fact]
	public void FncResetBringsAKilledSoldierBack () {
		Load(Scenes.Scene1, 1);
		EnemyMarine1 soldier = Marine1("Soldier (1)");
		Run("press Btn_Fire");
		Assert.False(soldier.IsSoldierAlive);
		soldier.transform.position = Vector3.zero;
		soldier.FncReset();
		Assert.True(soldier.IsSoldierAlive);
		// Reset puts the soldier back at its start position, alive and in state 0, whatever
		// happened to it before.
		Assert.Equal(new Vector3(100, 0, 18), soldier.transform.position);
		Assert.Equal(0, soldier.SoldierWarnState);
	}

	[Fact]
	public void EnemyMarineShootsFreezesComradesNearAndFreesThoseFarther () {
		Load(Scenes.Scene1, 2);
		EnemyMarine shooter = Get<EnemyMarine>("Soldier (1)"), comrade = Get<EnemyMarine>("Soldier (2)");
		Assert.True(shooter.IsPlayerDetected);
		Assert.False(comrade.CanSoldierMove);
		// A comrade near a soldier that has detected the player is frozen and turned to face the
		// player exactly.
		Assert.Equal((Find("Player").transform.position - comrade.transform.position).normalized, comrade.transform.forward);
		Run("wait 1");
		Assert.Equal(75, Get<DamageManager>("Player").hp);
		comrade.transform.position += new Vector3(20, 0, 0);
		Host.Frame();
		// Moving 20 units along x takes the comrade out of range, and a single frame is enough to
		// let it move again.
		Assert.True(comrade.CanSoldierMove);
	}

	[Fact]
	public void EnemyMarineDropsDetectionFiveSecondsAfterLosingThePlayerAndResets () {
		Load(Scenes.Scene1, 2);
		EnemyMarine shooter = Get<EnemyMarine>("Soldier (1)");
		Find("Player").transform.position = new Vector3(200, 0, -100);
		shooter.IsPlayerLost = true;
		// With IsPlayerLost set, detection lasts five seconds: it is still on at 4.9 s and off at
		// 5.1 s.
		Run("wait 4.9");
		Assert.True(shooter.IsPlayerDetected);
		Run("wait 0.2");
		Assert.False(shooter.IsPlayerDetected);
		shooter.GetComponent<DamageManager>().ApplyDamage(100);
		Assert.False(shooter.IsSoldierAlive);
		shooter.FncReset();
		// FncReset revives the shooter and clears both the freeze and the lost flag.
		Assert.True(shooter.IsSoldierAlive && shooter.CanSoldierMove && !shooter.IsPlayerLost);
	}

	[Fact]
	public void TracersShowWhileTheSoldierLivesAndFaceThePlayer () {
		Load(Scenes.Scene1);
		SoldierTracer tracer = Get<SoldierTracer>("SoldierTracer");
		MeshRenderer mesh = tracer.GetComponent<MeshRenderer>();
		Run("press Btn_Aim", "press Btn_SoldierTracer");
		Assert.True(mesh.enabled && tracer.GetComponent<Animator>().GetBool("Play"));
		// Once aiming and the tracer button are pressed, the tracer mesh shows, its animator Play
		// flag is set, and it points at the player.
		Assert.Equal((Find("Player").transform.position - tracer.transform.position).normalized, tracer.transform.forward);
		tracer.FncHideTracer();
		Assert.False(mesh.enabled || tracer.GetComponent<Animator>().GetBool("Play"));
		tracer.FncDrawTracer();
		Assert.True(mesh.enabled);
		Get<Camera>("FPSCamera").enabled = false;
		Run("wait 0.1");
		Assert.False(mesh.enabled);
		Get<Camera>("FPSCamera").enabled = true;
		Run("press Btn_Fire", "wait 0.1");
		tracer.FncDrawTracer();
		// Once the soldier has been killed, FncDrawTracer no longer shows the mesh.
		Assert.False(mesh.enabled);
	}

	[Fact]
	public void GizmosDrawMarkersRoutesAndWarnRadii () {
		Load(Scenes.Scene1, 3);
		string output = Run("gizmos");
		// One sphere of radius 3 is drawn for each level, and the Marker object is inactive while
		// the game runs.
		Assert.Equal(Values.NumberOfLevels, output.Split('\n').Count(l => l.StartsWith("gizmo sphere") && l.Contains(") 3 ")));
		Assert.False(Find("Marker").activeSelf);
		Assert.Contains("gizmo sphere (290.0, 0.0, 60.0) 0.2", output);
		Assert.Contains("gizmo line (290.0, 0.0, 60.0) (310.0, 0.0, 60.0)", output);
		Assert.Equal(3, output.Split('\n').Count(l => l.StartsWith("gizmo line")));
		Load(Scenes.Scene1, 1);
		// On level index 1 the green wire sphere of radius 10 around Soldier (1) marks the warn
		// radius.
		Assert.Contains("gizmo wiresphere (100.0, 0.0, 18.0) 10 RGBA(0.000, 1.000, 0.000, 1.000)", Run("gizmos"));
	}
}
