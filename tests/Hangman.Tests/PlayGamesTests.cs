/*
 * Checks sign-in, achievement and leaderboard reporting through GPlaySkripta by reading each
 * report as a string from PlayGamesPlatform's recorded list. Launch starts each scenario from a
 * reset engine. PlayerPrefs keep the stored sign-in key from one launch to the next, which is what
 * lets the second launch sign in on its own.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>Google Play Games sign-in, achievements and the leaderboard.</summary>
public class PlayGamesTests
{
	static GPlaySkripta Launch()
	{
		Engine.Reset();
		GPlaySkripta playGames = Game.Make("GPlay").AddComponent<GPlaySkripta>();
		Game.Frames();
		return playGames;
	}

	/// <summary>
	/// The cast throws InvalidCastException if Social.Active holds any other platform type.
	/// </summary>
	static System.Collections.Generic.List<string> Recorded => ((PlayGamesPlatform)Social.Active).recorded;

	[Fact]
	public void SignInOnTheFirstLaunchAndWhileSignedInThenReportAndSignOut()
	{
		Game.Begin();
		GPlaySkripta playGames = Launch();
		Assert.True(Social.localUser.authenticated);
		Assert.True(PlayerPrefs.HasKey("LogovanSaGoogle"));
		// The index becomes the two-digit id suffix, so 4 gives ACHIEVEMENT_ID_04, reported with
		// progress 100.
		playGames.OtkljucajAch(4);
		playGames.PodesiProgress(1, 17);
		playGames.PublishScore(0, 300);
		Assert.Equal(new[] { "progress ACHIEVEMENT_ID_04 100", "increment ACHIEVEMENT_ID_17 1", "score LEADERBOARD_ID_PLACEHOLDER 300" }, Recorded);

		playGames = Launch();
		Assert.True(Social.localUser.authenticated);
		playGames.IzlogujSe();
		Assert.False(Social.localUser.authenticated);
		Assert.False(PlayerPrefs.HasKey("LogovanSaGoogle"));

		playGames = Launch();
		Assert.False(Social.localUser.authenticated);
		playGames.OtkljucajAch(0);
		// While signed out, an unlock is expected to report nothing, and the leaderboard call
		// below signs in first.
		Assert.Empty(Recorded);
		playGames.ShowLeaderBoard(0);
		Assert.True(Social.localUser.authenticated);
		playGames.OtkljucajAch(0);
		Assert.Equal(new[] { "progress ACHIEVEMENT_ID_00 100" }, Recorded);

		PlayGamesPlatform.refuseSignIn = true;
		playGames = Launch();
		playGames.PrikaziAchivmente();
		Assert.False(Social.localUser.authenticated);
	}

	[Fact]
	public void AWonRoundCountsForTheCharacterShown()
	{
		var scene = new RoundTests.Scene();
		SetRandomCharacterMainScreen character = Game.Character(Game.Make("Character", null, false), scene.sounds);
		do
		{
			character.SetRandomBckgrndAndChrctr();
		}
		while (SetRandomCharacterMainScreen.karakteri != 5);
		scene.Play();
		scene.Guess(scene.Present());
		Game.Run(1.1f);
		Assert.True(scene.guess.finishedDialog.gameObject.activeSelf);
		Assert.Contains("increment ACHIEVEMENT_ID_24 1", Recorded);
		Assert.DoesNotContain("increment ACHIEVEMENT_ID_29 1", Recorded);
	}
}
