/*
 * Registers one builder per scene name in Host.Scenes; Host runs the matching builder when that
 * scene loads and builds it entirely in code. Every builder starts with Common, which makes the
 * audio object, the tagged canvas with UiManager and all its panels, and a tagged Player, then
 * returns the Panels root. SelectLevel and GamePlay add to a panel they find by name under that
 * root. GamePlay also fits the Player with its scripts and camera rig, makes the GameManager and a
 * Bullet prefab, and builds one player position and one inactive mission per level, each with its
 * soldiers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example {
	// The host's part of loading a scene: builds in code the objects that the scripts look up, by the
	// names and tags they use. Art is left out; models and images are blank placeholders.
	public static class GameScenes {
		public static void Register () {
			// These keys are the scene names that scene loading looks up, so a name missing here
			// cannot be loaded. Scene1 is the gameplay scene.
			Host.Scenes[Scenes.MainMenu] = MainMenu;
			Host.Scenes[Scenes.SelectLevel] = SelectLevel;
			Host.Scenes[Scenes.Scene1] = GamePlay;
		}

		/// <summary>
		/// Creates the object with the listed components and parents it; with a null parent it
		/// stays a root. Returning the object lets calls nest, as with Img_HealthBg and
		/// Img_HealthFg.
		/// </summary>
		static GameObject Make (string name, Transform parent, params Type[] types) {
			GameObject go = new GameObject(name, types);
			go.transform.parent = parent;
			return go;
		}

		static void MainMenu () {
			Common();
			new GameObject("GAv3", typeof(GoogleAnalyticsV3));
			new GameObject("AdmobAdAgent", typeof(AdmobAdAgent));
		}

		static void SelectLevel () {
			// Common returns the Panels root, so Find looks up its direct child Pnl_SelectLevel.
			Transform panel = Common().transform.Find("Pnl_SelectLevel");
			Transform content = Make("Pnl_Content", panel, typeof(RectTransform)).transform;
			// Level buttons are numbered from 1 in their names: with 3 levels this makes
			// "Btn_Level (1)" to "Btn_Level (3)", each with a Txt_Number and an Img_Lock child.
			for (int i = 1; i <= Values.NumberOfLevels; i++) {
				Transform button = Make("Btn_Level (" + i + ")", content, typeof(RectTransform), typeof(Button)).transform;
				Make("Txt_Number", button, typeof(RectTransform));
				Make("Img_Lock", button, typeof(RectTransform), typeof(Image));
			}
		}

		// Every scene: the canvas with all the panels UiManager finds, the music and a player.
		static GameObject Common () {
			// Common runs on every scene load, so a new GameAudio object tagged GameAudio is made
			// each time.
			GameObject audio = new GameObject("GameAudio", typeof(Immortal), typeof(AudioSource));
			audio.tag = Tags.GameAudio;
			GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(UiManager));
			canvas.tag = Tags.Canvas;
			Transform root = Make("Panels", canvas.transform, typeof(RectTransform)).transform;

			// Btn_RateUs exists here and again under Pnl_RateUs. Because lookups take the first
			// active match in object order, which of the two "press" reaches depends on which
			// panel is active.
			Buttons(Make("Pnl_MainMenu", root, typeof(RectTransform)).transform, "Btn_Play", "Btn_Next", "Btn_MoreGames", "Btn_RateUs");
			Buttons(Make("Pnl_SelectLevel", root, typeof(RectTransform)).transform, "Btn_Back");

			Transform gamePlay = Make("Pnl_GamePlay", root, typeof(RectTransform)).transform;
			Texts(gamePlay, "Txt_Level", "Txt_Time", "Txt_Soldiers");
			Make("Img_HealthFg", Make("Img_HealthBg", gamePlay, typeof(RectTransform)).transform, typeof(RectTransform), typeof(Image));
			// The zoom slider gets a maximum of 3 and starts at that maximum.
			Slider zoom = Make("Sldr_Zoom", gamePlay, typeof(RectTransform), typeof(Slider)).GetComponent<Slider>();
			zoom.maxValue = 3;
			zoom.value = 3;

			Transform result = Make("Pnl_MissionComplete", root, typeof(RectTransform)).transform;
			Texts(result, "Txt_MissionComplete", "Txt_Ad");
			Transform banner = Make("Pnl_Banner", result, typeof(RectTransform)).transform;
			Make("Img_Banner", banner, typeof(RectTransform), typeof(Image));
			Buttons(banner, "Btn_SaveMe");
			// Btn_MissionSelect and Btn_MainMenu appear under both ButtonsPass and ButtonsFail,
			// and Btn_MainMenu also appears under Pnl_Pause. The names alone do not pick one;
			// panel activity does.
			Buttons(Make("Pnl_ButtonsPass", result, typeof(RectTransform)).transform, "Btn_NextLevel", "Btn_MissionSelect", "Btn_MainMenu");
			Buttons(Make("Pnl_ButtonsFail", result, typeof(RectTransform)).transform, "Btn_ReplayLevel", "Btn_MissionSelect", "Btn_MainMenu");
			Buttons(Make("Pnl_Pause", root, typeof(RectTransform)).transform, "Btn_Resume", "Btn_MainMenu");

			Transform fader = Make("Pnl_SceneFader", root, typeof(RectTransform), typeof(Image), typeof(SceneFader)).transform;
			Transform holder = Make("Pnl_Holder", fader, typeof(RectTransform)).transform;
			Make("Img_Loading", holder, typeof(RectTransform), typeof(Image));
			Texts(Make("Text_Holder", holder, typeof(RectTransform)).transform, "Txt_Loading");

			Buttons(Make("Pnl_Quit", root, typeof(RectTransform)).transform, "Btn_QuitYes", "Btn_QuitNo");
			// Pnl_AdvertLoading sits under the same Panels root as Pnl_SceneFader.
			// AdvertLoadingHandler depends on this: it reaches the SceneFader through its parent.
			Make("Pnl_AdvertLoading", root, typeof(RectTransform), typeof(AdvertLoadingHandler));
			Buttons(Make("Pnl_RateUs", root, typeof(RectTransform)).transform, "Btn_RateUs", "Btn_Resume");

			// The Player is a root object found only by its tag; GamePlay looks it up that way to
			// add its scripts.
			new GameObject("Player").tag = Tags.Player;
			return root.gameObject;
		}

		static void GamePlay () {
			Transform gamePlay = Common().transform.Find("Pnl_GamePlay");
			// The scope image starts hidden. GunHanddle.Zoom shows it, and while it is shown the
			// camera's field of view comes from the gun's zoom list.
			GameObject scope = Make("Img_Aim", gamePlay, typeof(RectTransform), typeof(Image));
			scope.SetActive(false);
			Buttons(gamePlay, "Btn_Aim", "Btn_Fire", "Btn_Rotate", "Btn_SoldierTracer", "Btn_Pause");
			Make("MiniMap - BackGround", gamePlay, typeof(RectTransform), typeof(Image)).GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
			// Each hint becomes "Hint (n)", numbered from 1, with its text and a hand image.
			string[] hints = { "Drag to look around", "The minimap shows the soldiers", "Press Aim to open the scope", "Press Fire to shoot" };
			for (int i = 0; i < hints.Length; i++) {
				Transform hint = Make("Hint (" + (i + 1) + ")", gamePlay, typeof(RectTransform)).transform;
				Make("Txt_Hint", hint, typeof(RectTransform), typeof(Text)).GetComponent<Text>().text = hints[i];
				Make("Img_Hand", hint, typeof(RectTransform), typeof(Image));
			}
			Make("TouchPad", gamePlay, typeof(RectTransform), typeof(CustomTouchPadDrag));
			new GameObject("Canvas_HeadShot", typeof(RectTransform), typeof(Canvas));
			new GameObject("IAS_Manager", typeof(IAS_Manager));

			Transform positions = new GameObject("PlayerMissionPositions").transform;
			// This finds the Player that Common made just above.
			GameObject player = GameObject.FindGameObjectWithTag(Tags.Player);
			player.AddComponent<PlayerManager>().PlayerMissionPositions = positions;
			player.AddComponent<DamageManager>();
			player.AddComponent<GunHanddle>().Scope = scope;
			player.AddComponent<FPSController>();
			player.AddComponent<FpsInput>();
			player.AddComponent<CharacterController>().center = Vector3.zero;
			// GunHanddle looks up "FPSmain/FPSCamera" under the player, and FPSController.Aim
			// turns FPSmain. Both names must stay, and the camera must be a direct child of
			// FPSmain.
			Transform eyes = Make("FPSmain", player.transform).transform;
			eyes.localPosition = new Vector3(0, 0.6f, 0);
			// The camera carries the AudioListener and the FpsCamera tag. Gun sits under it so
			// that GunHanddle's GetComponentInChildren finds it.
			GameObject fpsCamera = Make("FPSCamera", eyes, typeof(Camera), typeof(AudioListener));
			fpsCamera.tag = Tags.FpsCamera;
			Make("Gun", fpsCamera.transform, typeof(Gun));
			Make("TracerCamera", eyes, typeof(Camera));

			GameObject manager = new GameObject("GameManager", typeof(GameManager));
			manager.tag = Tags.GameController;
			GameObject missions = new GameObject("Missions");
			manager.GetComponent<GameManager>().Missions = missions;
			manager.GetComponent<GameManager>().DeactivateEnemySight = true;
			// Host.Prefab removes the Bullet tree from the scene objects, so it is never found or
			// updated. It is handed to every soldier as its Bullet.
			GameObject bullet = Host.Prefab(new GameObject("Bullet", typeof(Bullet)));
			bullet.tag = Tags.BulletEnemy;

			for (int i = 0; i < Values.NumberOfLevels; i++) {
				// Each level gets its own spot, 100 units apart along x. Level 3 (i = 2) is at
				// (200, 0, 0), and its player position is one unit above that.
				Vector3 place = new Vector3(i * 100, 0, 0);
				Make("Position (" + (i + 1) + ")", positions, typeof(DrawGizmo)).transform.position = place + Vector3.up;
				Make("Marker", positions.GetChild(i), typeof(MeshRenderer));
				GameObject mission = Make("Mission (" + (i + 1) + ")", missions.transform);
				mission.transform.position = place;
				Transform soldiers = Make("Soldiers", mission.transform).transform;
				// The first four levels have their own setups; every later level falls to the
				// default case.
				switch (i) {
					case 0:
						Soldier(soldiers, bullet, true, EnemyType1.Stationary, new Vector3(0, 0, 80));
						break;
					case 1:
						Soldier(soldiers, bullet, true, EnemyType1.Stationary, new Vector3(0, 0, 18)).GetComponent<EnemyMarine1>().CanDrawGizmos = true;
						Soldier(soldiers, bullet, true, EnemyType1.Stationary, new Vector3(3, 0, 25)).GetComponent<EnemyMarine1>().CanDrawGizmos = true;
						break;
					case 2:
						Soldier(soldiers, bullet, false, EnemyType1.Patrol, new Vector3(0, 0, 18));
						Soldier(soldiers, bullet, false, EnemyType1.Stationary, new Vector3(5, 0, 22));
						break;
					case 3:
						Transform route = Make("Route", mission.transform, typeof(SoldierPath)).transform;
						// Four local points form a 20 by 20 square between z 60 and z 80. The
						// first soldier starts on the first point and is given this route.
						foreach (Vector3 point in new[] { new Vector3(-10, 0, 60), new Vector3(10, 0, 60), new Vector3(10, 0, 80), new Vector3(-10, 0, 80) }) {
							Make("Point", route).transform.localPosition = point;
						}
						Soldier(soldiers, bullet, true, EnemyType1.Patrol, new Vector3(-10, 0, 60)).GetComponent<EnemyMarine1>().EnemyRoute = route;
						Soldier(soldiers, bullet, true, EnemyType1.Patrol, new Vector3(20, 0, 90));
						break;
					default:
						// For i = 5 there is one soldier at (-15, 0, 75), and because 5 is odd a
						// second one, an EnemyMarine, at (15, 0, 75).
						Soldier(soldiers, bullet, true, EnemyType1.Stationary, new Vector3(-15, 0, 70 + i));
						if (i % 2 == 1) {
							Soldier(soldiers, bullet, false, EnemyType1.Stationary, new Vector3(15, 0, 75));
						}
						break;
				}
				// Every mission starts inactive. Host wakes only objects active in the hierarchy
				// when the scene finishes loading, so no mission script wakes while the scene is
				// built.
				mission.SetActive(false);
			}
		}

		// A soldier of either marine script, facing the player's mission position, with the parts
		// the scripts look up: model pieces, bullet spawner, sight cone and tracer.
		static GameObject Soldier (Transform parent, GameObject bullet, bool isMarine1, EnemyType1 type, Vector3 position) {
			// Soldiers are numbered from 1 by how many children the parent already holds, so the
			// first one is "Soldier (1)".
			GameObject soldier = Make("Soldier (" + (parent.childCount + 1) + ")", parent, typeof(CharacterController), typeof(Animation), typeof(DamageManager), typeof(bl_MiniMapItem));
			soldier.tag = Tags.Enemy;
			soldier.transform.localPosition = position;
			// A local yaw of 180 turns the soldier's forward toward -z. Because soldiers are
			// placed at positive z, this faces the player position at the mission origin.
			soldier.transform.localRotation = Quaternion.Euler(0, 180, 0);
			// Only Firing1 carries an event: at 0.1 s it calls FncFireEnemyBullet. The stub
			// Animation sends it to the soldier's active scripts each time playback passes that
			// point in a loop.
			foreach (string clipName in new[] { "Idle", "Walk", "Run", "Crouch Idle", "Firing1" }) {
				AnimationClip clip = new AnimationClip();
				if (clipName == "Firing1") {
					clip.AddEvent(new AnimationEvent { time = 0.1f, functionName = "FncFireEnemyBullet" });
				}
				soldier.GetComponent<Animation>().AddClip(clip, clipName);
			}
			// These are three blank materials, "Uniform (1)" to "Uniform (3)", and only
			// EnemyMarine1 receives them.
			Material[] uniforms = new Material[3];
			for (int i = 0; i < uniforms.Length; i++) {
				uniforms[i] = new Material { name = "Uniform (" + (i + 1) + ")" };
			}
			foreach (string piece in new[] { "marine_body_low", "marine_eq_low", "marine_helmet_low" }) {
				Make(piece, soldier.transform, typeof(MeshRenderer));
			}
			GameObject spawner = Make("EnemyBulletSpawner", soldier.transform);
			// The spawner sits 1.5 units up and 0.6 units ahead of the soldier.
			spawner.transform.localPosition = new Vector3(0, 1.5f, 0.6f);
			GameObject eyeSight = Make("EyeSight", soldier.transform, typeof(MeshCollider), typeof(EyeSight));
			eyeSight.transform.localPosition = new Vector3(0, 1.6f, 0);
			eyeSight.GetComponent<MeshCollider>().isTrigger = true;
			Make("SoldierTracer", soldier.transform, typeof(Animator), typeof(MeshRenderer), typeof(LookAtPlayer), typeof(SoldierTracer)).transform.localPosition = new Vector3(0, 2.5f, 0);
			if (isMarine1) {
				EnemyMarine1 marine = soldier.AddComponent<EnemyMarine1>();
				marine.UnitType = type;
				marine.SoldierMaterials = uniforms;
				marine.Bullet = bullet;
				marine.EnemyBulletSpawner = spawner;
			} else {
				EnemyMarine marine = soldier.AddComponent<EnemyMarine>();
				// EnemyMarine uses its own enum, so the EnemyType1 value is cast by its number.
				// This keeps its meaning only while both enums list their members in the same
				// order.
				marine.UnitType = (EnemyType)type;
				marine.Bullet = bullet;
				marine.EnemyBulletSpawner = spawner;
				marine.LifeTimeBullet = 4;
			}
			return soldier;
		}

		/// <summary>
		/// Buttons and Texts give each name its own child of parent, with a RectTransform and a
		/// Button or a Text.
		/// </summary>
		static void Buttons (Transform parent, params string[] names) {
			foreach (string name in names) {
				Make(name, parent, typeof(RectTransform), typeof(Button));
			}
		}

		static void Texts (Transform parent, params string[] names) {
			foreach (string name in names) {
				Make(name, parent, typeof(RectTransform), typeof(Text));
			}
		}
	}
}
