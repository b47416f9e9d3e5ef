using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void MainMenuFadesInWithItsPanelSetsIdsAndRequestsAnInterstitial () {
		string output = Load(Scenes.MainMenu);
		Assert.Contains("screen Main Menu", output);
		Assert.True(Shown("Pnl_MainMenu"));
		Assert.False(Shown("Pnl_SelectLevel") || Shown("Pnl_GamePlay") || Shown("Pnl_Quit") || Shown("Pnl_MissionComplete"));
		Assert.False(Get<Image>("Pnl_SceneFader").enabled);
		Assert.Equal("YOUR_GA_TRACKING_CODE", GoogleAnalyticsV3.instance.androidTrackingCode);
		Assert.Equal("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID", Get<AdmobAdAgent>("AdmobAdAgent").interstitialAdUnitIdAndroid);
		Assert.True((bool)Field(typeof(UiManager), "_isInterstitialAdLoaded"));
	}

	[Fact]
	public void SceneChangeFadesShowsLoadingThenLoadsWithTimeRunningAndMusicOn () {
		Load(Scenes.Scene1);
		Run("press Btn_Pause", "press Btn_MainMenu", "wait 0.5");
		Assert.Contains("Loading", Text("Txt_Loading"));
		Assert.Equal(Scenes.Scene1, Application.loadedLevelName);
		Assert.Contains("scene S0_MainMenu", Run("wait 0.6"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Get<AudioSource>("GameAudio").isPlaying);
	}

	[Fact]
	public void MainMenuButtonsOpenLinksAndScenes () {
		Load(Scenes.MainMenu);
		Assert.Contains("url https://play.google.com/store/apps/developer?id=Example+Games", Run("press Btn_MoreGames"));
		string output = Run("press Btn_RateUs");
		Assert.Contains("url https://play.google.com/store/apps/details?id=com.examplegames.DesertWar", output);
		Assert.Contains("screen Quit Rate Us", output);
		Assert.Equal(1, PlayerPrefs.GetInt(Names.RateUsPopup));
		Assert.Equal(1, Time.timeScale);
		Run("press Btn_Next");
		Assert.True(Shown("Pnl_AdvertLoading"));
		output = Run("wait 2.5");
		Assert.Contains("ad interstitial", output);
		Assert.Contains("scene S0_SelectLevel", output);
	}

	[Fact]
	public void NextGoesStraightWithoutAnInterstitialAndPlayOpensTheCurrentLevel () {
		Load(Scenes.MainMenu);
		UiManager.Instance.FncStatusAdmobInterstitialAd(false);
		Run("press Btn_Next");
		Assert.False(Shown("Pnl_AdvertLoading"));
		Assert.Contains("scene S0_SelectLevel", Run("wait 1.2"));
		Load(Scenes.MainMenu, 4);
		Run("press Btn_Play", "wait 1.2");
		Assert.Equal("Level: 5", Text("Txt_Level"));
	}

	[Fact]
	public void QuitDialogPausesClosesAndQuits () {
		Load(Scenes.MainMenu);
		Assert.Contains("screen PreClose", Run("escape"));
		Assert.True(Shown("Pnl_Quit"));
		Assert.Equal(0, Time.timeScale);
		Run("escape");
		Assert.False(Shown("Pnl_Quit"));
		Assert.Equal(1, Time.timeScale);
		Run("escape");
		Assert.Contains("screen Quit No", Run("press Btn_QuitNo"));
		Assert.False(Shown("Pnl_Quit"));
		Assert.Equal(1, Time.timeScale);
		Run("escape");
		string output = Run("press Btn_QuitYes");
		Assert.Contains("screen Quit Yes", output);
		Assert.Contains("quit", output);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void ClosingTheQuitDialogKeepsAPauseOrResultPanelPaused () {
		Load(Scenes.Scene1);
		Run("press Btn_Pause", "escape", "escape");
		Assert.Equal(0, Time.timeScale);
		Run("press Btn_Resume");
		Get<DamageManager>("Player").ApplyDamage(100);
		Run("escape", "press Btn_QuitNo");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("Pnl_MissionComplete"));
	}

	[Fact]
	public void LevelSelectLocksLevelsAboveTheUnlockedOne () {
		PlayerPrefs.SetInt(Names.UnlockedLevelId, 2);
		Load(Scenes.SelectLevel);
		Assert.False(Find("Btn_Level (1)").transform.GetChild(1).gameObject.activeSelf);
		Assert.True(Get<Button>("Btn_Level (3)").interactable);
		Assert.False(Find("Btn_Level (3)").transform.GetChild(1).gameObject.activeSelf);
		Assert.False(Get<Button>("Btn_Level (4)").interactable);
		Assert.True(Find("Btn_Level (4)").transform.GetChild(1).gameObject.activeSelf);
		Assert.DoesNotContain("scene", Run("press Btn_Level (4)", "wait 1.2"));
		Run("press Btn_Level (3)");
		Assert.Equal(2, PlayerPrefs.GetInt(Names.CurrentLevelId));
		Assert.Contains("scene S1_GamePlay", Run("wait 1.2"));
		Assert.Equal("Level: 3", Text("Txt_Level"));
		Load(Scenes.SelectLevel);
		Assert.Contains("scene S0_MainMenu", Run("press Btn_Back", "wait 1.2"));
	}

	[Fact]
	public void MusicLivesOnAcrossLoadsAndALaterCopyGoes () {
		Load(Scenes.MainMenu);
		AudioSource music = Get<AudioSource>("GameAudio");
		GoogleAnalyticsV3 analytics = GoogleAnalyticsV3.instance;
		Run("press Btn_Play", "wait 1.2", "press Btn_Pause", "press Btn_MainMenu", "wait 1.2");
		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
		Assert.Same(music, Object.FindObjectsOfType<AudioSource>().Single(a => a.tag == Tags.GameAudio));
		Assert.Same(analytics, Object.FindObjectsOfType<GoogleAnalyticsV3>().Single());
		Assert.Equal(1f, music.volume);
	}

	[Fact]
	public void AdvertPanelAfterAResultShowsTheInterstitialAndHidesWithoutALoad () {
		Load(Scenes.Scene1);
		Get<DamageManager>("Player").ApplyDamage(100);
		Run("wait 0.1");
		Assert.True(Shown("Pnl_AdvertLoading"));
		string output = Run("wait 1");
		Assert.Contains("ad interstitial", output);
		Assert.DoesNotContain("scene", output);
		Assert.False(Shown("Pnl_AdvertLoading"));
	}

	[Fact]
	public void AnalyticsLogsEachScreenOfTheRun () {
		Load(Scenes.MainMenu);
		string output = Run("press Btn_Next", "wait 2.5", "press Btn_Level (1)", "wait 1.2", "wait 45", "press Btn_SaveMe", "escape", "press Btn_QuitNo");
		Get<DamageManager>("Soldier (1)").ApplyDamage(100);
		output += Run("wait 2.2");
		string[] screens = { "Select Level", "Level 1: Failed.", "Save Me", "PreClose", "Quit No", "Level 1: Completed." };
		Assert.Equal(screens.Select(s => "screen " + s), output.Split('\n').Where(l => l.StartsWith("screen ")));
	}
}
