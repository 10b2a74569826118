/*
 * Tests the main menu, the Android back key, the activity's messages and the exit dialog. Each
 * test first wires a scene by hand while it is inactive, so every field is set before the scripts
 * wake. It then drives the scene with frames, taps, key presses and SendMessage. Afterwards it
 * reads the shared static flags in SystemExitAndroid.showedScreenOrDialog, PlayerPrefs, the
 * recorded activity calls and the printed output.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>The main menu, the back key and the activity's messages, exit.</summary>
public class MenuTests
{
	/// <summary>
	/// Counts the active variants under a holder; enumerating a Transform yields its children.
	/// </summary>
	static int Shown(Transform variants) => variants.Cast<Transform>().Count(t => t.gameObject.activeSelf);

	/// <summary>
	/// Swaps Console.Error for a StringWriter so that stub output can be searched. The finally
	/// block restores the real writer even if the action throws.
	/// </summary>
	static string Printed(Action action)
	{
		TextWriter error = Console.Error;
		var printed = new StringWriter();
		Console.SetError(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetError(error);
		}
		return printed.ToString();
	}

	[Fact]
	public void TheMainMenuStartsUpPicksACharacterAndOpensItsScreens()
	{
		Game.Begin();
		// Sign-in is refused during start-up. It is allowed again before the achievements tap,
		// after which the local user must be authenticated.
		PlayGamesPlatform.refuseSignIn = true;
		// These preset values let the start-up effects show: both ranks end at 0 and BU rises from
		// 5 to 6.
		PlayerPrefs.SetInt("currentRankEngleski", 4);
		PlayerPrefs.SetInt("BU", 5);
		PlaySounds sounds = Game.Sounds();
		GameObject scene = Game.Make("Scene", null, false);
		GameObject system = Game.Make("System exit", scene.transform);
		system.AddComponent<SystemExitAndroid>().pS = sounds;
		GPlaySkripta playGames = Game.Make("GPlay", scene.transform).AddComponent<GPlaySkripta>();
		GameObject menu = Game.Make("Main menu", scene.transform);
		var start = menu.AddComponent<StartMenu>();
		var character = Game.Character(menu, sounds);
		start.pS = sounds;
		start.gPS = playGames;
		start.startMenuLayout = menu.transform;
		start.playButton = Game.Button("play", menu.transform, 0f, 0f);
		start.settingsButton = Game.Button("settings", menu.transform, -2f, 4f);
		start.shopButtton = Game.Button("shop", menu.transform, 2f, 4f);
		start.achievementsButton = Game.Button("achievements", menu.transform, -1f, -3f);
		start.leaderBoardButton = Game.Button("leaderboard", menu.transform, 1f, -3f);
		start.flagSprites = Game.Sprites(13);
		start.flagHolder = Game.Make("flag", menu.transform).AddComponent<SpriteRenderer>();
		(start.progressLayout, start.settingsLayout, start.shopLayout, start.tutaScreen, start.shopBackButton) =
			(Game.Make("Progress", scene.transform, false).transform, Game.Make("Settings", scene.transform, false).transform,
			Game.Make("Shop", scene.transform, false).transform, Game.Make("Tutorial", scene.transform, false).transform,
			Game.Make("Shop back", scene.transform, false).transform);
		GameObject likeIt = Game.Make("Do you like it", scene.transform, false);
		var doYouLike = likeIt.AddComponent<DoYouLikeScript>();
		GameObject rateIt = Game.Make("Rate", scene.transform, false);
		var rate = rateIt.AddComponent<RateScript>();
		(doYouLike.doYouLikeScreen, doYouLike.rateScreen, doYouLike.mainScreen, doYouLike.pS) = (likeIt.transform, rateIt.transform, menu.transform, sounds);
		doYouLike.yesButton = Game.Button("yes", likeIt.transform, -1f, 2f);
		doYouLike.noButton = Game.Button("no", likeIt.transform, 1f, 2f);
		(rate.rateScreen, rate.mainScreen, rate.pS) = (rateIt.transform, menu.transform, sounds);
		rate.rateButton = Game.Button("rate", rateIt.transform, -1f, 2f);
		rate.iksButton = Game.Button("x", rateIt.transform, 1f, 2f);
		start.doYouLikeScreen = likeIt.transform;
		scene.SetActive(true);
		// Two frames let every script run Awake, Start and a first Update.
		Game.Frames(2);

		Assert.Contains("ShowInterstitialAds()", AndroidJavaObject.calls);
		Assert.Contains("CheckInternetType()", AndroidJavaObject.calls);
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("currentRankEngleski", -1), PlayerPrefs.GetInt("newRankEngleski", -1)));
		Assert.True(likeIt.activeSelf);
		Assert.Equal(6, PlayerPrefs.GetInt("BU"));
		Assert.Equal((1, 1, 1), (Shown(character.cables), Shown(character.characters), Shown(character.backgrounds)));
		// Maps the randomly chosen character index to the theme sound it plays; for example,
		// character 3 plays source 24 and character 1 plays source 0.
		int theme = new[] { 23, 0, 0, 24, 25, 23, 24, 25 }[SetRandomCharacterMainScreen.karakteri];
		Assert.True(sounds.sfxSounds[theme].isPlaying);
		Assert.True(character.characters.GetChild(SetRandomCharacterMainScreen.karakteri).gameObject.activeSelf);

		// Yes on the do-you-like dialog opens the rate screen and sets flag 12. Rate then sends
		// RateUs to the activity and sets flag 0.
		Game.Tap(doYouLike.yesButton);
		Assert.True(rateIt.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[12]);
		Game.Tap(rate.rateButton);
		Assert.Equal("RateUs()", AndroidJavaObject.calls.Last());
		Assert.True(SystemExitAndroid.showedScreenOrDialog[0]);

		// Without "tuta" set, play opens the tutorial and hides the menu. With tuta = 1, play
		// opens progress and moves flag 0 to flag 1. The menu is shown again by hand because each
		// tap hides it.
		Game.Tap(start.playButton);
		Assert.True(start.tutaScreen.gameObject.activeSelf);
		Assert.False(menu.activeSelf);
		menu.SetActive(true);
		PlayerPrefs.SetInt("tuta", 1);
		Game.Tap(start.playButton);
		Assert.True(start.progressLayout.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[1]);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[0]);
		menu.SetActive(true);

		// The answer "nema" marks the internet as missing. The shop tap then calls
		// noInternetConnection, plays sound 2 and leaves the shop closed. The answer "ima" lets
		// the shop open from the start menu with its back button.
		system.SendMessage("checkInternet", "nema");
		Game.Tap(start.shopButtton);
		Assert.Equal("noInternetConnection()", AndroidJavaObject.calls.Last());
		Assert.True(sounds.sfxSounds[2].isPlaying);
		Assert.False(start.shopLayout.gameObject.activeSelf);
		system.SendMessage("checkInternet", "ima");
		Game.Tap(start.shopButtton);
		Assert.True(start.shopLayout.gameObject.activeSelf);
		Assert.True(start.shopBackButton.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.shopFromStart);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[4]);
		menu.SetActive(true);

		PlayGamesPlatform.refuseSignIn = false;
		Assert.Contains("[Play Games] achievements:", Printed(() => Game.Tap(start.achievementsButton)));
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("[Play Games] leaderboard LEADERBOARD_ID_PLACEHOLDER:", Printed(() => Game.Tap(start.leaderBoardButton)));
	}

	[Fact]
	public void TheBackKeyGoesWhereTheFrontScreenSaysAndTheActivityMessagesArrive()
	{
		Game.Begin();
		PlaySounds sounds = Game.Sounds();
		GameObject scene = Game.Make("Scene", null, false);
		var back = scene.AddComponent<SystemExitAndroid>();
		back.pS = sounds;
		// Gives every public Transform field of SystemExitAndroid its own inactive child, named
		// after the field.
		foreach (var field in typeof(SystemExitAndroid).GetFields().Where(f => f.FieldType == typeof(Transform)))
		{
			field.SetValue(back, Game.Make(field.Name, scene.transform, false).transform);
		}
		scene.SetActive(true);
		Game.Frames();
		Assert.True(SystemExitAndroid.showedScreenOrDialog[0]);

		// Clears all flags and marks only the front screen `from`. It shows the screen that should
		// close and hides the one that should open, then presses Escape for one frame. It checks
		// that the flag moved to `to` and that both screens swapped; null means there is no screen
		// to check.
		void Escape(int from, int to, Transform closes, Transform opens)
		{
			Array.Clear(SystemExitAndroid.showedScreenOrDialog);
			SystemExitAndroid.showedScreenOrDialog[from] = true;
			closes?.gameObject.SetActive(true);
			opens?.gameObject.SetActive(false);
			Game.Key(KeyCode.Escape);
			Assert.True(SystemExitAndroid.showedScreenOrDialog[to]);
			Assert.False(SystemExitAndroid.showedScreenOrDialog[from]);
			Assert.True(closes == null || !closes.gameObject.activeSelf);
			Assert.True(opens == null || opens.gameObject.activeSelf);
		}
		// Start menu 0 opens the exit dialog 10, and 10 goes back to 0. Settings 5 returns to 0,
		// language 6 and about 7 return to 5, and credits 9 returns to 7.
		Escape(0, 10, null, back.exitGameDialog);
		Escape(10, 0, back.exitGameDialog, null);
		Escape(5, 0, back.settingsScreen, back.startMenuScreen);
		Escape(6, 5, back.languageScreen, back.settingsScreen);
		Escape(7, 5, back.aboutScreen, back.settingsScreen);
		Escape(9, 7, back.creditsScreen, back.aboutScreen);
		// Back from the shop (flag 4) goes to wherever it was opened from: start 0, settings 5 or
		// progress 1.
		SystemExitAndroid.shopFromStart = true;
		Escape(4, 0, back.shopBackStart, back.startMenuScreen);
		SystemExitAndroid.shopFromSettings = true;
		Escape(4, 5, back.shopScreen, back.settingsScreen);
		SystemExitAndroid.shopFromProgress = true;
		PlayerPrefs.SetInt("currentRankEngleski", 3);
		// Returning to progress copies currentRank 3 into newRank and clears all three shop origin
		// flags.
		Escape(4, 1, back.shopBackProgress, back.progressSaveScreen);
		Assert.Equal(3, PlayerPrefs.GetInt("newRankEngleski"));
		Assert.False(SystemExitAndroid.shopFromStart || SystemExitAndroid.shopFromSettings || SystemExitAndroid.shopFromProgress);
		PlayerPrefs.SetInt("currentRankEngleski", 15);
		// With rank 15, back from the won/lost screen 3 opens the high-score dialog 14 instead of
		// progress. A second press closes that dialog and sets flag 1.
		Escape(3, 14, back.youWonLostScreen, back.highScoreDialog);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[1]);
		Game.Key(KeyCode.Escape);
		Assert.False(back.highScoreDialog.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[1]);
		GuessWord.gameInProgress = false;
		// Backing out of dialogs 21 and 23 resumes the game, and backing out of 18 and 19 restores
		// timeScale from 0 to 1. All four return to flag 2.
		Escape(21, 2, back.exitSessionDialog, null);
		Assert.True(GuessWord.gameInProgress);
		Time.timeScale = 0f;
		Escape(18, 2, back.mediumLevelDialog, null);
		Assert.Equal(1f, Time.timeScale);
		Time.timeScale = 0f;
		Escape(19, 2, back.hardLevelDialog, null);
		Assert.Equal(1f, Time.timeScale);
		GuessWord.gameInProgress = false;
		Escape(23, 2, back.specialDialog, null);
		Assert.True(GuessWord.gameInProgress);

		// The message lists installed package names separated by '#'. Facebook and Twitter are
		// present, so their buttons show at x = ±0.54, y = -0.92, and the VK buttons stay hidden.
		scene.SendMessage("SetShareOptions", "com.facebook.katana#com.twitter.android");
		Assert.True(back.fbShare.gameObject.activeSelf && back.twshare.gameObject.activeSelf && back.fbShare1.gameObject.activeSelf);
		Assert.False(back.vkShare.gameObject.activeSelf || back.vkShare1.gameObject.activeSelf);
		Assert.Equal((new Vector3(-0.54f, -0.92f, 0f), new Vector3(0.54f, -0.92f, 0f)), (back.fbShare.localPosition, back.twshare.localPosition));
		Assert.Equal(new Vector3(-1.675f, -0.75f, 0f), back.galerySave1.localPosition);

		// turnOff mutes all 27 sources and turnOn unmutes them.
		scene.SendMessage("CallStateListenerUnity", "turnOff");
		Assert.All(sounds.sfxSounds, s => Assert.True(s.mute));
		scene.SendMessage("CallStateListenerUnity", "turnOn");
		Assert.All(sounds.sfxSounds, s => Assert.False(s.mute));
	}

	[Fact]
	public void ExitHandsTheNotificationSettingToTheActivityAndQuitsOrCloses()
	{
		Game.Begin();
		GameObject dialog = Game.Make("Exit dialog", null, false);
		var exit = dialog.AddComponent<ExitGameScript>();
		(exit.exitGameDialog, exit.pS) = (dialog.transform, Game.Sounds());
		exit.yesButton = Game.Button("yes", dialog.transform, -1f, 0f);
		exit.noButton = Game.Button("no", dialog.transform, 1f, 0f);
		// The stored "False" is passed on unchanged as NotifEnabled(False) when yes is tapped.
		PlayerPrefs.SetString("notif", "False");
		dialog.SetActive(true);
		// Flag 10 marks the exit dialog as the front screen, as the back key would leave it.
		SystemExitAndroid.showedScreenOrDialog[10] = true;

		// No closes the dialog and returns the flag to 0 without quitting.
		Game.Tap(exit.noButton);
		Assert.False(dialog.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[0]);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[10]);
		Assert.False(Application.quitRequested);

		dialog.SetActive(true);
		Game.Tap(exit.yesButton);
		Assert.Equal("NotifEnabled(False)", AndroidJavaObject.calls.Last());
		Assert.True(Application.quitRequested);
	}
}
