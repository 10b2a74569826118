/*
 * Builds the whole tutorial in code and plays it through. A Scene helper creates the guided round,
 * its finished dialog, the results screen and the progress lesson under one inactive root, fills
 * many fields by reflection, then activates the root. PlayPanda waits for the intro, then taps the
 * first hint and the four letter hints. The tests then follow control from the finished dialog
 * through the results and the lesson to the progress or settings screen, checking PlayerPrefs and
 * the static SystemExitAndroid slots at each exit. A Russian run checks the Cyrillic letters, and
 * a last test covers the finish and tap-to-skip layouts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The guided PANDA round, its results, and the rank-up and save lesson.</summary>
public class TutorialTests
{
	/// <summary>
	/// Holds every object of one tutorial setup so the tests can tap its buttons and inspect its
	/// screens directly.
	/// </summary>
	class Scene
	{
		public GameObject root, round, finished, results, lesson, progress, settings, startMenu;
		public TutorialGameScreenScript game;
		public TutorialFinishedDialogScript finish;
		public TutorialWonLostScript wonLost;
		public TutorialProgressScript progressLesson;

		/// <summary>
		/// The language is written to PlayerPrefs before the root is activated, so the components
		/// find it when they start; keys gives the keyboard letters in order.
		/// </summary>
		public Scene(string language, string keys)
		{
			Game.Begin();
			PlayerPrefs.SetString("language", language);
			PlaySounds sounds = Game.Sounds();
			root = Game.Make("Scene", null, false);
			(progress, settings, startMenu) = (Game.Make("Progress", root.transform, false), Game.Make("Settings", root.transform, false), Game.Make("Start menu", root.transform, false));

			round = Game.Make("Tutorial round", root.transform);
			game = round.AddComponent<TutorialGameScreenScript>();
			game.pS = sounds;
			foreach (string name in new[] { "prvi", "humanAndBalon", "r1", "r2", "r3", "cicinOblak", "drugi" })
			{
				// GetField returns null for a name that is not a public field, and SetValue then
				// throws a NullReferenceException, so these strings must match the field names
				// exactly.
				typeof(TutorialGameScreenScript).GetField(name).SetValue(game, Game.Make(name, round.transform).transform);
			}
			game.prvoClick = Game.Button("first tap", game.prvi, 0f, 2f);
			game.keyboardHolder = Game.Make("keyboard", game.drugi).transform;
			for (int i = 0; i < keys.Length; i++)
			{
				// Keys are laid out nine per row, 0.6 apart; N is index 24 of the English string,
				// so it lands in column 6, row 2, at about x 1.1 and y -4.2.
				Game.Button(keys[i].ToString(), game.keyboardHolder, -2.5f + i % 9 * 0.6f, -3f - i / 9 * 0.6f);
			}
			(game.pClick, game.aClick, game.nClick, game.dClick) = (Game.Button("p hint", game.drugi), Game.Button("a hint", game.drugi), Game.Button("n hint", game.drugi), Game.Button("d hint", game.drugi));
			foreach (Transform hint in new[] { game.pClick, game.aClick, game.nClick, game.dClick })
			{
				// Each hint sits at z -2; the English test expects the N hint to end at the N
				// key's x and y while keeping that z.
				hint.position = new Vector3(0f, 0f, -2f);
			}
			// Each letter is a TextMesh under drugi; the hints and the results later read or write
			// their text.
			TextMesh Letter(string name) => Game.Make(name, game.drugi).AddComponent<TextMesh>();
			(game.pLetter, game.aLetter, game.nLetter, game.dLetter, game.a1Letter) = (Letter("P").transform, Letter("A").transform, Letter("N").transform, Letter("D").transform, Letter("A1").transform);
			game.timerTextMesh = Game.Make("timer", game.drugi).AddComponent<TextMesh>();

			finished = Game.Make("Finished dialog", round.transform, false);
			finish = finished.AddComponent<TutorialFinishedDialogScript>();
			// The round shows its finished dialog through this field, and the dialog in turn hides
			// the round through gamesScreen.
			game.finishTuta = finished.transform;
			(finish.finishedDIalog, finish.gamesScreen, finish.pS) = (finished.transform, round.transform, sounds);
			(finish.holder, finish.nextText) = (Game.Make("holder", finished.transform).transform, Game.Make("next text", finished.transform).transform);
			// Eight separate renderers are made because the dialog has eight ray fields.
			SpriteRenderer[] rays = Enumerable.Range(0, 8).Select(i => Game.Make("rays", finished.transform).AddComponent<SpriteRenderer>()).ToArray();
			(finish.rays1, finish.rays2, finish.rays3, finish.rays4, finish.rays5, finish.rays6, finish.rays7, finish.rays8) = (rays[0], rays[1], rays[2], rays[3], rays[4], rays[5], rays[6], rays[7]);
			finish.continueButton = Game.Button("continue", finish.holder, 0f, -1f);

			results = Game.Make("Tutorial results", root.transform, false);
			finish.wonLostScreen = results.transform;
			wonLost = results.AddComponent<TutorialWonLostScript>();
			wonLost.pS = sounds;
			foreach (string name in new[] { "p", "a", "n", "d", "a1" })
			{
				// The same reflection rule holds here: p, a, n, d and a1 must be public TextMesh
				// fields of TutorialWonLostScript.
				typeof(TutorialWonLostScript).GetField(name).SetValue(wonLost, Game.Make(name, results.transform).AddComponent<TextMesh>());
			}
			foreach (string name in new[] { "anlien", "nextText", "shareText", "cloudText", "cloudTitle", "cloudBackground" })
			{
				typeof(TutorialWonLostScript).GetField(name).SetValue(wonLost, Game.Make(name, results.transform).transform);
			}
			// The fun fact is a UI.Text on the results root; the English test checks its exact
			// sentence.
			wonLost.funText = results.AddComponent<UnityEngine.UI.Text>();
			(wonLost.anim, wonLost.animNext, wonLost.animShare) = (results.AddComponent<Animator>(), Game.Make("a1", results.transform).AddComponent<Animator>(), Game.Make("a2", results.transform).AddComponent<Animator>());
			wonLost.shareButtonTransform = Game.Make("share holder", results.transform).transform;
			wonLost.shareButtonClick = Game.Button("share", wonLost.shareButtonTransform, -1.5f, -4f);
			wonLost.nextButtonTransform = Game.Make("next holder", results.transform).transform;
			wonLost.nextButtpnClick = Game.Button("next", wonLost.nextButtonTransform, 1.5f, -4f);
			wonLost.moreInfo = Game.Button("more", results.transform, 0f, -2.5f);

			lesson = Game.Make("Progress lesson", root.transform, false);
			(wonLost.StartMenuScreen, wonLost.settingsScreen) = (results.transform, lesson.transform);
			progressLesson = lesson.AddComponent<TutorialProgressScript>();
			(progressLesson.pS, progressLesson.progressScreen, progressLesson.tutorialEndScreen, progressLesson.settingsScreen) = (sounds, progress.transform, lesson.transform, settings.transform);
			foreach (string name in new[] { "r1", "r1Blur", "r2", "r2Blur", "cloud", "dudeHolder", "text", "text1", "afterSaveText", "saveIcon", "saveMainProgress", "saveText", "saveText1", "playText", "humanAndBalon", "cicinOblak" })
			{
				// Sixteen transforms are created by name here, and a name that is not a public
				// field throws.
				typeof(TutorialProgressScript).GetField(name).SetValue(progressLesson, Game.Make(name, lesson.transform).transform);
			}
			progressLesson.nextButton = Game.Button("next", lesson.transform, 1.5f, -4f);
			progressLesson.saveButton1 = Game.Button("save", lesson.transform, -1.5f, -4f);
			progressLesson.nextButtonAfterSave = Game.Button("next after save", lesson.transform, 0f, -3f);
			progressLesson.saves = Game.Make("saves", lesson.transform).AddComponent<TextMesh>();
			root.SetActive(true);
		}

		/// <summary>Waits for the rocket and the character, taps the first hint and PANDA.</summary>
		public void PlayPanda()
		{
			// The first hint starts with its collider disabled, and after Game.Run(3f) r3 and
			// cicinOblak are expected to be visible.
			Assert.False(game.prvoClick.GetComponent<BoxCollider>().enabled);
			Game.Run(3f);
			Assert.True(game.r3.gameObject.activeSelf && game.cicinOblak.gameObject.activeSelf);
			// Tapping the first hint swaps prvi for drugi, which holds the keyboard and the four
			// letter hints.
			Game.Tap(game.prvoClick);
			Assert.True(game.drugi.gameObject.activeSelf);
			Assert.False(game.prvi.gameObject.activeSelf);
			// The hints are tapped in P, A, N, D order.
			foreach (Transform hint in new[] { game.pClick, game.aClick, game.nClick, game.dClick })
			{
				Game.Tap(hint);
			}
			Game.Frames();
		}
	}

	[Fact]
	public void ThePandaRoundLeadsThroughResultsAndTheSaveLessonToTheProgressScreen()
	{
		var scene = new Scene("Engleski", "QWERTYUIOPASDFGHJKLZXCVBNM");
		// The N key is found before the round is played so that its place can be compared with
		// where the N hint ends up.
		Transform nKey = scene.game.keyboardHolder.Cast<Transform>().First(k => k.name == "N");
		scene.PlayPanda();
		Assert.Equal((nKey.localPosition.x, nKey.localPosition.y, -2f), (scene.game.nClick.localPosition.x, scene.game.nClick.localPosition.y, scene.game.nClick.localPosition.z));
		Assert.Equal("P", scene.game.pLetter.GetComponent<TextMesh>().text);
		Assert.True(scene.finished.activeSelf);

		// The test waits 0.6 before tapping continue.
		Game.Run(0.6f);
		Game.Tap(scene.finish.continueButton);
		Assert.True(scene.results.activeSelf);
		Assert.False(scene.round.activeSelf);
		// Going from the finished dialog to the results is expected to request an interstitial ad
		// as its last recorded call.
		Assert.Equal("ShowInterstitialAds()", AndroidJavaObject.calls.Last());
		Assert.Equal("In China, killing a Panda is punishable by death.", scene.wonLost.funText.text);
		Game.Run(2.5f);
		Game.Tap(scene.wonLost.nextButtpnClick);
		Assert.True(scene.lesson.activeSelf);
		Assert.False(scene.results.activeSelf);

		TutorialProgressScript lesson = scene.progressLesson;
		// The lesson starts by showing two saves.
		Assert.Equal("x2", lesson.saves.text);
		Game.Run(1f);
		Game.Tap(lesson.nextButton);
		// After 1 and then 1.1 more, r2 is expected to have replaced r1, and 1.8 more are waited
		// out before the save button is tapped.
		Game.Run(1.1f);
		Assert.True(lesson.r2.gameObject.activeSelf);
		Assert.False(lesson.r1.gameObject.activeSelf);
		Game.Run(1.8f);
		Game.Tap(lesson.saveButton1);
		// Using the save lowers the count from 2 to 1 and shows the save icon.
		Assert.Equal("x1", lesson.saves.text);
		Assert.True(lesson.saveIcon.gameObject.activeSelf);
		Game.Tap(lesson.nextButtonAfterSave);
		// Finishing the lesson is expected to set the saved, current and new ranks and tuta to 1,
		// then open the progress screen with slot 1 set.
		Assert.Equal((1, 1, 1, 1), (PlayerPrefs.GetInt("savedRankEngleski"), PlayerPrefs.GetInt("currentRankEngleski"), PlayerPrefs.GetInt("newRankEngleski"), PlayerPrefs.GetInt("tuta")));
		Assert.True(scene.progress.activeSelf);
		Assert.False(scene.lesson.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[1]);

		// On a second pass with a saved rank of 4, the lesson is expected to open settings
		// instead, set slot 5 and keep the saved rank at 4; the single 2.9 wait covers the earlier
		// 1.1 plus 1.8.
		PlayerPrefs.SetInt("savedRankEngleski", 4);
		scene.lesson.SetActive(true);
		Game.Run(1f);
		Game.Tap(lesson.nextButton);
		Game.Run(2.9f);
		Game.Tap(lesson.saveButton1);
		Game.Tap(lesson.nextButtonAfterSave);
		Assert.True(scene.settings.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("savedRankEngleski"));
		Assert.True(SystemExitAndroid.showedScreenOrDialog[5]);
	}

	[Fact]
	public void InRussianTheRoundUsesCyrillicLetters()
	{
		// The Cyrillic А is index 14 here, so it sits in column 5, row 1, at about x 0.5; only
		// that x is compared below.
		var scene = new Scene("Ruski", "ЙЦУКЕНГШЩЗХФЫВАПРОЛДЖЭЯЧСМИТЬБЮ");
		Transform aKey = scene.game.keyboardHolder.Cast<Transform>().First(k => k.name == "А");
		scene.PlayPanda();
		Assert.Equal(aKey.localPosition.x, scene.game.aClick.localPosition.x);
		// The hint's first child and the letter TextMeshes are expected to hold the Russian
		// letters П, Н and Д.
		Assert.Equal(("П", "Н", "Д"), (scene.game.pClick.GetChild(0).GetComponent<TextMesh>().text, scene.game.nLetter.GetComponent<TextMesh>().text, scene.game.dLetter.GetComponent<TextMesh>().text));
		Assert.True(scene.finished.activeSelf);
		// The results are shown by hand, skipping the continue step, to check that they also read
		// the Russian letters.
		scene.finished.SetActive(false);
		scene.results.SetActive(true);
		Assert.Equal("П", scene.wonLost.p.text);
	}

	[Fact]
	public void TheFinishAndTapToSkipLayoutsCloseOnATap()
	{
		// Covers two plain layouts that each close on a single tap.
		Game.Begin();
		GameObject scene = Game.Make("Scene", null, false);
		GameObject layout = Game.Make("Finish layout", scene.transform);
		var finish = layout.AddComponent<TutorialFinishScript>();
		(finish.finishLayout, finish.nesto1) = (layout.transform, Game.Make("other", scene.transform).transform);
		(finish.startMenuScreen, finish.settingsScreen) = (Game.Make("Start menu", scene.transform, false).transform, Game.Make("Settings", scene.transform, false).transform);
		finish.finishButton = Game.Button("finish", layout.transform, 0f, 0f);
		GameObject skip = Game.Make("Tap to skip", scene.transform, false);
		var tapToSkip = skip.AddComponent<TapToSkipScript>();
		tapToSkip.tapToSKipScreen = skip.transform;
		tapToSkip.tapLayout = Game.Button("tap layout", skip.transform, 0f, 2f);
		scene.SetActive(true);

		// The first tap is expected to hide the layout and nesto1, open the start menu, set tuta
		// and tuta1 to 1 and set slot 0.
		Game.Tap(finish.finishButton);
		Assert.False(layout.activeSelf || finish.nesto1.gameObject.activeSelf);
		Assert.True(finish.startMenuScreen.gameObject.activeSelf);
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("tuta"), PlayerPrefs.GetInt("tuta1")));
		Assert.True(SystemExitAndroid.showedScreenOrDialog[0]);

		// With calledFromSettings set, the same button is expected to return to settings and set
		// slot 5 instead.
		SystemExitAndroid.calledFromSettings = true;
		layout.SetActive(true);
		Game.Tap(finish.finishButton);
		Assert.True(finish.settingsScreen.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[5]);

		// The tap-to-skip screen only needs its tap layout tapped to hide itself.
		skip.SetActive(true);
		Game.Tap(tapToSkip.tapLayout);
		Assert.False(skip.activeSelf);
	}
}
