/*
 * Drives whole mission runs through the test host and checks the on-screen labels, the timer, pass
 * and fail results, unlocks stored in PlayerPrefs, replay, the Save Me rewarded video and the
 * canvas switching. Each test first calls Load with a scene and, if given, a level index. It then
 * advances simulated time with Run("wait …"), presses buttons with Run("press …"), or sets private
 * fields by reflection. PlayerPrefs values survive a Load inside one test, and
 * RateUsDialogComesWithLevelTenUntilRated relies on that.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest {
	[Fact]
	public void MissionStartShowsOnlyItsMissionAndPlacesThePlayer () {
		// Level index 1 is shown as "Level: 2", so the label is the index plus one; only the
		// mission object for that level stays active.
		Load(Scenes.Scene1, 1);
		Transform missions = Find("Missions").transform;
		Assert.Equal(new[] { "Mission (2)" }, Enumerable.Range(0, missions.childCount).Select(missions.GetChild).Where(m => m.gameObject.activeSelf).Select(m => m.name));
		Assert.Equal(new Vector3(100, 1, 0), Find("Player").transform.position);
		Assert.Equal("Level: 2", Text("Txt_Level"));
		Assert.Equal("2 / 2", Text("Txt_Soldiers"));
		Assert.Equal("01:18", Text("Txt_Time"));
		Assert.Equal(0.2f, Get<AudioSource>("GameAudio").volume);
	}

	[Fact]
	public void TimerCountsDownTurnsRedAndFailsTheRunAtZero () {
		Load(Scenes.Scene1);
		Run("wait 36");
		Assert.Equal("00:07", Text("Txt_Time"));
		// A zero green channel is how the test tells that the label has turned red once few
		// seconds remain.
		Assert.Equal(0f, Get<Text>("Txt_Time").color.g);
		Run("wait 8");
		Assert.Equal("Level Failed", Text("Txt_MissionComplete"));
		Assert.False(Get<Button>("Btn_NextLevel").interactable);
		// On a timeout, Next Level is disabled and Save Me is offered in its place.
		Assert.True(Shown("Btn_SaveMe"));
	}

	[Theory]
	[InlineData(605.5f, "10:05")]
	[InlineData(125f, "02:05")]
	[InlineData(70f, "01:10")]
	[InlineData(42.9f, "00:42")]
	public void TimerFormatsMinutesAndSeconds (float secondsLeft, string shown) {
		Load(Scenes.Scene1);
		// The timer is set half a frame above secondsLeft plus one frame, so after the single
		// frame it still sits slightly above secondsLeft. With 42.9 the label therefore shows
		// "00:42", which shows that seconds are truncated rather than rounded.
		SetField(UiManager.Instance, "totalMissionTime", secondsLeft + Host.FrameTime * 1.5f);
		Host.Frame();
		Assert.Equal(shown, Text("Txt_Time"));
	}

	[Theory]
	[InlineData(0, 4, "180")]
	[InlineData(1, 4, "160")]
	[InlineData(2, 4, "120")]
	[InlineData(9, 4, "60")]
	[InlineData(10, 3, "22.5")]
	public void TimeBudgetDependsOnTheLevel (int level, int soldiers, string budget) {
		Load(Scenes.Scene1);
		// The level and soldier count are set directly, with no new Load, so FncSoldiersSpawned
		// alone has to recompute the budget from CurLevelId and the count it is given.
		GameManager.Instance.CurLevelId = level;
		UiManager.Instance.FncSoldiersSpawned(soldiers);
		Assert.Equal(budget, Text("Txt_Time"));
	}

	[Fact]
	public void AllSoldiersDeadForTwoSecondsPassesAndUnlocksTheNextLevel () {
		Load(Scenes.Scene1, 1);
		Get<DamageManager>("Soldier (1)").ApplyDamage(100);
		Get<DamageManager>("Soldier (2)").ApplyDamage(100);
		// Passing needs all soldiers to stay dead for two seconds: the panel is still hidden at
		// 1.9 s and shown at 2.1 s.
		Run("wait 1.9");
		Assert.False(Shown("Pnl_MissionComplete"));
		Run("wait 0.2");
		Assert.Equal("Level Passed", Text("Txt_MissionComplete"));
		// Time stops while the result panel is open, and pressing Next Level sets timeScale back
		// to 1.
		Assert.Equal(0, Time.timeScale);
		// Finishing level index 1 stores 2 as the unlocked level id.
		Assert.Equal(2, PlayerPrefs.GetInt(Names.UnlockedLevelId));
		Run("press Btn_NextLevel");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Level: 3", Text("Txt_Level"));
		Assert.Equal("00:59", Text("Txt_Time"));
		Assert.True(Find("Mission (3)").activeSelf && !Find("Mission (2)").activeSelf);
	}

	[Fact]
	public void TheLastMissionUnlocksNothingAndLeadsToTheFirst () {
		// The unlocked id is already 19, so the final assertion shows that finishing the last
		// level neither raises it nor wraps it.
		PlayerPrefs.SetInt(Names.UnlockedLevelId, 19);
		Load(Scenes.Scene1, 19);
		Get<DamageManager>("Soldier (1)").ApplyDamage(100);
		Get<DamageManager>("Soldier (2)").ApplyDamage(100);
		Run("wait 2.2", "press Btn_NextLevel");
		Assert.Equal(19, PlayerPrefs.GetInt(Names.UnlockedLevelId));
		Assert.Equal("Level: 1", Text("Txt_Level"));
		// After the last level, play returns to level index 0, shown as "Level: 1", with the
		// player at (0, 1, 0).
		Assert.Equal(Vector3.up, Find("Player").transform.position);
	}

	[Fact]
	public void RateUsDialogComesWithLevelTenUntilRated () {
		Load(Scenes.Scene1, 8);
		Get<DamageManager>("Soldier (1)").ApplyDamage(100);
		// Level index 8 leads to index 9, shown as "Level: 10", and that transition brings up the
		// rate dialog.
		Run("wait 2.2", "press Btn_NextLevel");
		Assert.True(Shown("Pnl_RateUs"));
		Assert.Equal(0, Time.timeScale);
		Run("press Btn_RateUs");
		Assert.Equal(1, Time.timeScale);
		// The reload reuses the PlayerPrefs from the first pass, so after the rating the dialog
		// must stay hidden.
		Load(Scenes.Scene1, 8);
		Get<DamageManager>("Soldier (1)").ApplyDamage(100);
		Run("wait 2.2", "press Btn_NextLevel");
		Assert.False(Shown("Pnl_RateUs"));
	}

	[Fact]
	public void ResultPanelShowsOnceUntilANewRun () {
		Load(Scenes.Scene1);
		Get<DamageManager>("Player").ApplyDamage(100);
		// A later pass report must not replace a result that is already shown, and it must not
		// write an unlock.
		UiManager.Instance.FncMissionComplete(true);
		Assert.Equal("Level Failed", Text("Txt_MissionComplete"));
		Assert.Equal(0, PlayerPrefs.GetInt(Names.UnlockedLevelId));
	}

	[Fact]
	public void ReplayPutsSoldiersPlayerAndTimerBack () {
		Load(Scenes.Scene1, 1);
		GameObject soldier = Find("Soldier (1)");
		Run("wait 3");
		// The soldier is moved and killed before the replay, so the assertions below only pass if
		// the replay resets position, hp and alive state.
		soldier.transform.position = new Vector3(150, 0, 50);
		soldier.GetComponent<DamageManager>().ApplyDamage(100);
		Get<DamageManager>("Player").ApplyDamage(100);
		Assert.Equal("Level Failed", Text("Txt_MissionComplete"));
		Run("press Btn_ReplayLevel");
		Assert.Equal(new Vector3(100, 0, 18), soldier.transform.position);
		Assert.Equal(100, soldier.GetComponent<DamageManager>().hp);
		Assert.True(soldier.GetComponent<EnemyMarine1>().IsSoldierAlive && soldier.activeInHierarchy);
		Assert.Equal(100, Get<DamageManager>("Player").hp);
		Assert.Equal(1f, Get<Image>("Img_HealthFg").fillAmount);
		Assert.Equal("01:19", Text("Txt_Time"));
		Assert.True(Get<Button>("Btn_NextLevel").interactable);
		Assert.False(Shown("Pnl_MissionComplete"));
	}

	[Fact]
	public void SaveMeRewardsThirtySecondsAndFullHealth () {
		Load(Scenes.Scene1);
		Get<DamageManager>("Player").ApplyDamage(100);
		float timeLeft = (float)Field(UiManager.Instance, "totalMissionTime");
		Assert.Contains("ad video YOUR_ADCOLONY_ZONE_ID", Run("press Btn_SaveMe"));
		// Pressing Save Me runs one frame, which takes FrameTime off the 30 s bonus. The
		// three-digit precision absorbs float error.
		Assert.Equal(timeLeft + 30 - Host.FrameTime, (float)Field(UiManager.Instance, "totalMissionTime"), 3);
		Assert.Equal(100, Get<DamageManager>("Player").hp);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("Pnl_MissionComplete"));
	}

	[Fact]
	public void SaveMeSaysWhenNoVideoIsThereOrItFailed () {
		Load(Scenes.Scene1);
		Get<DamageManager>("Player").ApplyDamage(100);
		// Reconfiguring with another zone means no video is ready for the button, and the
		// OnV4VCResult(false, …) call then plays the failed-reward callback.
		AdColony.Configure("2.0.0", "YOUR_ADCOLONY_APP_ID", "OTHER_ZONE");
		Run("press Btn_SaveMe");
		Assert.Equal("Video Ad Not Available", Text("Txt_Ad"));
		AdColony.OnV4VCResult(false, "", 0);
		Assert.Equal("Video Ad FAILED!", Text("Txt_Ad"));
		Assert.True(Shown("Pnl_MissionComplete"));
	}

	[Fact]
	public void CanvasesFollowTheFpsCameraAndThePause () {
		Load(Scenes.Scene1);
		Canvas main = Get<Canvas>("Canvas"), headShot = Get<Canvas>("Canvas_HeadShot");
		Assert.True(main.enabled && !headShot.enabled);
		Get<Camera>("FPSCamera").enabled = false;
		// One frame is enough for the main canvas to hand over to the head-shot canvas when the
		// FPS camera is off; pausing switches it back.
		Run("wait 0.1");
		Assert.True(!main.enabled && headShot.enabled);
		Get<Camera>("FPSCamera").enabled = true;
		Run("press Btn_Pause");
		Assert.True(main.enabled && !headShot.enabled);
	}
}

