/*
 * Tests the player controls: touch-drag look, aiming and zoom, the 180° turn, pause and resume,
 * the tutorial hints, and whether a shot hits or misses. Input reaches the code only through Run
 * commands such as drag, tap, press and slide, so each test goes through the real UI handlers.
 * Each test then checks transforms, camera field of view, visibility and time scale.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest {
	[Fact]
	public void DragTurnsTheViewAimZoomsAndRotateTurnsAround () {
		Load(Scenes.Scene1);
		Transform player = Find("Player").transform, fpsCamera = Find("FPSCamera").transform;
		// A drag of 100 px across and 40 px up gives a yaw of +5° and a pitch of −2°, which reads
		// back as 358° from eulerAngles.
		Run("drag 100 40");
		Assert.Equal(5f, player.rotation.eulerAngles.y, 3);
		Assert.Equal(358f, fpsCamera.rotation.eulerAngles.x, 3);
		Run("press Btn_Aim");
		Assert.True(Shown("Img_Aim"));
		Assert.Equal(30f, Get<Camera>("FPSCamera").fieldOfView);
		// Zoom index 1 narrows the aimed view from 30° to 10°, and leaving aim restores the 60°
		// default.
		Run("slide Sldr_Zoom 1");
		Assert.Equal(1, Get<Gun>("Gun").IndexZoom);
		Assert.Equal(10f, Get<Camera>("FPSCamera").fieldOfView);
		Run("press Btn_Aim");
		Assert.False(Shown("Img_Aim"));
		Assert.Equal(60f, Get<Camera>("FPSCamera").fieldOfView);
		Run("press Btn_Rotate");
		// The turn adds 180° to the 5° yaw, and the tracer camera copies the FPS camera's position
		// and facing.
		Assert.Equal(185f, player.rotation.eulerAngles.y, 3);
		Assert.Equal(fpsCamera.position, Find("TracerCamera").transform.position);
		Assert.Equal(fpsCamera.forward, Find("TracerCamera").transform.forward);
		Load(Scenes.MainMenu);
		// A bare touch pad in the main menu has no player to turn. Standard error is captured so
		// that any exception logged during the drag fails the test.
		new GameObject("TouchPad", typeof(RectTransform), typeof(CustomTouchPadDrag));
		System.IO.StringWriter errors = new System.IO.StringWriter();
		System.Console.SetError(errors);
		Run("drag 100 40");
		Assert.DoesNotContain("Exception", errors.ToString());
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndResumeUndoesIt () {
		Load(Scenes.Scene1);
		// An extra audio source checks that pause disables every source in the scene, and not just
		// the game music.
		AudioSource other = Find("Player").AddComponent<AudioSource>();
		Run("press Btn_Pause");
		Assert.True(Shown("Pnl_Pause"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Get<AudioSource>("GameAudio").isPlaying);
		Assert.False(other.enabled || Get<AudioListener>("FPSCamera").enabled);
		string time = Text("Txt_Time");
		// The timer label does not move during a second of wall time while timeScale is 0.
		Run("wait 1");
		Assert.Equal(time, Text("Txt_Time"));
		Run("press Btn_Resume");
		Assert.False(Shown("Pnl_Pause"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Get<AudioSource>("GameAudio").isPlaying);
		Assert.True(other.enabled && Get<AudioListener>("FPSCamera").enabled);
	}

	[Fact]
	public void TutorialLeadsFromHintToHint () {
		Load(Scenes.Scene1);
		Assert.True(Shown("Hint (1)"));
		Transform hand = Find("Hint (1)").transform.GetChild(1);
		// A zero change-direction timer makes the hand start turning at once. The hand has to move
		// between the first two samples, and its direction over the last pair has to be the
		// opposite of the first pair.
		SetField(UiManager.Instance, "timehandChangeDir", 0f);
		float[] x = new float[4];
		for (int i = 0; i < x.Length; i++) {
			x[i] = hand.position.x;
			Run(i == 1 ? "wait 0.15" : "wait 0.6");
		}
		Assert.True(x[1] != x[0] && System.Math.Sign(x[1] - x[0]) == -System.Math.Sign(x[3] - x[2]));
		Run("tap");
		Assert.True(Shown("Hint (2)") && !Shown("Hint (1)"));
		Run("tap");
		Assert.True(Shown("Hint (3)") && !Shown("Hint (2)"));
		Run("press Btn_Aim");
		Assert.True(Shown("Hint (4)") && !Shown("Hint (3)"));
		Run("press Btn_Fire");
		Assert.False(Shown("Hint (4)"));
	}

	[Fact]
	public void TutorialSkipsTheAimHintWhenScopedAndIsOffAfterLevelOne () {
		Load(Scenes.Scene1);
		// Aiming while hint 2 is showing makes the following tap skip the aim hint (3) and go
		// straight to the fire hint (4).
		Run("tap", "press Btn_Aim", "tap");
		Assert.True(Shown("Hint (4)") && !Shown("Hint (3)"));
		Load(Scenes.Scene1, 1);
		// No tutorial hint appears on level index 1 or later.
		Assert.False(Shown("Hint (1)") || Shown("Hint (2)") || Shown("Hint (3)") || Shown("Hint (4)"));
	}

	[Fact]
	public void FireKillsTheSoldierAheadAndSwitchesEnemySightOn () {
		Load(Scenes.Scene1);
		MeshCollider sight = Get<MeshCollider>("EyeSight");
		Assert.False(sight.enabled);
		// The soldier straight ahead dies from a single shot, and its death turns on the enemy
		// sight collider.
		Run("press Btn_Fire");
		Assert.Equal(0, Get<DamageManager>("Soldier (1)").hp);
		Assert.False(Get<EnemyMarine1>("Soldier (1)").IsSoldierAlive);
		Assert.Equal("0 / 1", Text("Txt_Soldiers"));
		Assert.True(sight.enabled);
	}

	[Fact]
	public void AShotThatMissesHurtsNoOne () {
		Load(Scenes.Scene1);
		// After the 180° turn the shot faces away from the soldier, so hp and the counter stay the
		// same.
		Run("press Btn_Rotate", "press Btn_Fire");
		Assert.Equal(100, Get<DamageManager>("Soldier (1)").hp);
		Assert.Equal("1 / 1", Text("Txt_Soldiers"));
	}
}
