/*
 * Plays full rounds on a game screen that RoundTests.Scene wires by hand, with GuessWord handling
 * guesses, the timer and the gallows, and AddLetterPrefabs drawing a term and laying out its
 * slots. Tests pick the term by writing the index pool easyArray through PlayerPrefsX and read
 * phrases back from the Resources XML with Phrases. They tap keys with Guess and read the board
 * through Shown, Present and Absent. Time moves only through Game.Run and Game.Frames, and results
 * come from PlayerPrefs, key colours, active dialogs and the recorded Play Games reports.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>A round on the game screen, as the scene holds it.</summary>
public class RoundTests
{
	/// <summary>The colour of a key, or an accented key, that is neither guessed nor missed.</summary>
	static readonly Color Plain = new Color(0.47f, 0.31f, 0.2f);

	/// <summary>
	/// Internal so that PlayGamesTests can reuse the same screen. The constructor leaves the game
	/// screen inactive, and Play switches it on, which starts a round.
	/// </summary>
	internal class Scene
	{
		public GameObject screen, progress;
		public GuessWord guess;
		public AddLetterPrefabs letters;
		public Transform keyboard, slots, hintButton, hintLayout, mediumOk, no, leave, newGame;
		public PlaySounds sounds;

		public Scene()
		{
			Game.Begin();
			// Two letter prefabs sit under a holder made with false: a slot with its TextMesh
			// child at index 0 and a line, and an accent key with a 0.4 × 0.4 collider.
			GameObject holder = Game.Make("Prefabs", null, false);
			GameObject slot = Game.Make("slot", holder.transform);
			slot.AddComponent<ShowLetterForCustomKeyboard>();
			Game.Make("letter", slot.transform).AddComponent<TextMesh>();
			Game.Make("line", slot.transform);
			GameObject accent = Game.Make("accent", holder.transform);
			accent.AddComponent<ShowLetterForCustomKeyboard>();
			accent.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 1f);
			Game.Make("letter", accent.transform).AddComponent<TextMesh>();

			sounds = Game.Sounds();
			GPlaySkripta playGames = Game.Make("GPlay").AddComponent<GPlaySkripta>();
			Achievements achievements = Game.Make("Achievements").AddComponent<Achievements>();
			progress = Game.Make("Progress screen", null, false);

			screen = Game.Make("Game screen", null, false);
			guess = screen.AddComponent<GuessWord>();
			letters = screen.AddComponent<AddLetterPrefabs>();
			var hint = screen.AddComponent<HintButtonAndLayout>();
			var newGameButton = screen.AddComponent<NewGameButton>();
			var keys = screen.AddComponent<AddLettersToKeyboards>();
			Transform root = screen.transform;

			keyboard = Game.Make("Keyboard", root).transform;
			// Keys A to Z are laid out in rows of nine, 0.6 apart. K (i = 10) sits at x = −2.5 + 1
			// × 0.6 = −1.9 and y = −3 − 1 × 0.6 = −3.6. Each key's name and label are its letter,
			// which Key and the keyboard-reset check rely on.
			for (int i = 0; i < 26; i++)
			{
				string name = ((char)('A' + i)).ToString();
				Game.Button(name, keyboard, -2.5f + i % 9 * 0.6f, -3f - i / 9 * 0.6f).GetChild(0).GetComponent<TextMesh>().text = name;
			}
			slots = Game.Make("Slots", root).transform;
			letters.wordLetterPrefab = slot;
			letters.lettersParentObject = slots.gameObject;
			letters.hintText = Game.Make("hint text", root).AddComponent<TextMesh>();
			letters.funFactText = Game.Make("fun fact", root).AddComponent<UnityEngine.UI.Text>();

			// The same eight body parts go to GuessWord and to NewGameButton below, which lets the
			// new-round test check that the gallows it empties is the one GuessWord filled.
			Transform[] parts = Enumerable.Range(1, 8).Select(i => Game.Make("body part " + i, root).transform).ToArray();
			Transform[] eyes = Enumerable.Range(0, 8).Select(i => Game.Make("eye " + i, root).transform).ToArray();
			(guess.bodyPartNo1, guess.bodyPartNo2, guess.bodyPartNo3, guess.bodyPartNo4) = (parts[0], parts[1], parts[2], parts[3]);
			(guess.bodyPartNo5, guess.bodyPartNo6, guess.bodyPartNo7, guess.bodyPartNo8) = (parts[4], parts[5], parts[6], parts[7]);
			(guess.eye0, guess.eye1, guess.eye2, guess.eye3) = (eyes[0], eyes[1], eyes[2], eyes[3]);
			(guess.eye4, guess.eye5, guess.eye6, guess.eye7) = (eyes[4], eyes[5], eyes[6], eyes[7]);

			guess.timer = 120f;
			guess.LettersParentObject = keyboard;
			guess.pS = sounds;
			guess.gPS = playGames;
			guess.ach = achievements;
			guess.timerTextMesh = Game.Make("timer", root).AddComponent<TextMesh>();
			guess.backButton = Game.Button("back", root, -2.3f, 4.5f);
			guess.won = Game.Make("won", root, false).transform;
			guess.lost = Game.Make("lost", root, false).transform;
			guess.finishedDialog = Game.Make("finished dialog", root, false).transform;
			guess.loseFinishedDialog = Game.Make("lose dialog", root, false).transform;
			guess.specialCharactersDialog = Game.Make("special dialog", root, false).transform;
			guess.gradationHolder = Game.Make("grade", root).AddComponent<SpriteRenderer>();
			guess.gradationSprites = Game.Sprites(6);
			guess.stars = Enumerable.Range(0, 3).Select(i => Game.Make("star " + i, root).transform).ToArray();

			GameObject medium = Game.Make("medium dialog", root, false);
			var closeMedium = medium.AddComponent<CloseDialogMediumHardScript>();
			(closeMedium.dialog, closeMedium.pS) = (medium.transform, sounds);
			mediumOk = closeMedium.okButton = Game.Button("medium ok", medium.transform);
			guess.mediumDialog = medium.transform;
			guess.hardDialog = Game.Make("hard dialog", root, false).transform;

			GameObject leaving = Game.Make("exit session dialog", root, false);
			var endSession = leaving.AddComponent<EndSessionScript>();
			var pause = leaving.AddComponent<PauseScript>();
			(endSession.exitSessionDialog, endSession.GW) = (leaving.transform, guess);
			no = endSession.noButton = Game.Button("no", leaving.transform, -1f, 1f);
			pause.resumeButton = Game.Button("resume", leaving.transform, 1f, 1f);
			leave = pause.exitSessionButton = Game.Button("exit", leaving.transform, 0f, 2f);
			pause.musicButton = Game.Button("music", leaving.transform, -1f, 3f);
			pause.soundButton = Game.Button("sound", leaving.transform, 1f, 3f);
			Game.Make("off", pause.musicButton);
			Game.Make("off", pause.soundButton);
			(pause.pauseDialog, pause.gameScreen, pause.progressScreen, pause.pS, pause.GW) = (leaving.transform, root, progress.transform, sounds, guess);
			guess.endSessionDialog = leaving.transform;

			GameObject more = Game.Make("more letters", root, false);
			var accents = more.AddComponent<SetCharactersForHelpingKehyboardScript>();
			accents.middle = Game.Make("middle", more.transform).AddComponent<SpriteRenderer>().transform;
			accents.middle1 = Game.Make("middle1", more.transform).AddComponent<SpriteRenderer>().transform;
			accents.left = Game.Make("left", more.transform).transform;
			accents.right = Game.Make("right", more.transform).transform;
			accents.sprites = Game.Sprites(4);
			accents.LetterPrefab = accent;
			accents.extraKeyboard = Game.Make("extra keyboard", more.transform).transform;
			accents.ParentObject = Game.Make("extra letters", accents.extraKeyboard);
			guess.moreLetters = more.transform;
			guess.ExtraLetters = accents.ParentObject.transform;
			// The blur sits behind at z = 2 with a 10 × 10 collider. Tapping it is how the French
			// test closes the accent panel.
			GameObject blur = Game.Make("blur", root, false);
			blur.transform.position = new Vector3(0f, 0f, 2f);
			blur.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 1f);
			guess.blur = blur.transform;

			hint.hintButton = Game.Button("hint", root, 2.3f, 4.5f);
			hint.hintLayout = Game.Button("hint layout", root, 0f, 2.5f);
			// The hint layout is itself a button, so a tap on the open panel closes it.
			hint.hintLayout.gameObject.SetActive(false);
			(hintButton, hintLayout) = (hint.hintButton, hint.hintLayout);

			keys.keyboardParent = keyboard;
			newGame = newGameButton.newGameButton = Game.Button("new game", root, 0f, 4.5f);
			(newGameButton.aLP, newGameButton.aLTK, newGameButton.gW, newGameButton.LettersParentObject) = (letters, keys, guess, keyboard);
			(newGameButton.bodyPartNo1, newGameButton.bodyPartNo2, newGameButton.bodyPartNo3, newGameButton.bodyPartNo4) = (parts[0], parts[1], parts[2], parts[3]);
			(newGameButton.bodyPartNo5, newGameButton.bodyPartNo6, newGameButton.bodyPartNo7, newGameButton.bodyPartNo8) = (parts[4], parts[5], parts[6], parts[7]);
			newGameButton.gameFinished = guess.finishedDialog;
			newGameButton.shonjaLayout = Game.Make("shonja", root, false).transform;
			newGameButton.antiShonjaLayout = Game.Make("anti shonja", root, false).transform;
			newGameButton.urlHolder = Game.Make("url", root, false).transform;

			Game.Frames();
			SystemExitAndroid.showedScreenOrDialog[2] = true;
		}

		public void Play()
		{
			screen.SetActive(true);
			Game.Frames();
		}

		public string Phrase => AddLetterPrefabs.contentToLoadFromXml;

		/// <summary>
		/// Keys are matched by the first character of their name, and the first match wins.
		/// </summary>
		public Transform Key(char letter) => keyboard.Cast<Transform>().First(k => k.name[0] == letter);

		public TextMesh KeyText(char letter) => Key(letter).GetChild(0).GetComponent<TextMesh>();

		/// <summary>The phrase as the slots show it, with _ for a closed slot.</summary>
		public string Shown() => new string(Phrase.Select((c, i) =>
		{
			// Slot clones are found by phrase index, spaces counted, under the name i(Clone). A
			// missing object or a blank text shows _, and a space in the phrase stays a space. For
			// THÉ with only É open, this gives __É.
			GameObject found = GameObject.Find(i + "(Clone)");
			string text = found == null ? " " : found.transform.GetChild(0).GetComponent<TextMesh>().text;
			return c == ' ' ? ' ' : string.IsNullOrWhiteSpace(text) ? '_' : text[0];
		}).ToArray());

		public void Guess(string letters)
		{
			foreach (char c in letters)
			{
				Game.Tap(Key(c));
			}
		}

		/// <summary>
		/// Returns the first count letters from A to Z that are not in the phrase, in alphabetical
		/// order. For HUMMINGBIRD, Absent(3) is ACE.
		/// </summary>
		public string Absent(int count) => new string(Enumerable.Range('A', 26).Select(c => (char)c).Where(c => !Phrase.Contains(c)).Take(count).ToArray());

		/// <summary>
		/// Returns the distinct letters in order of first appearance, skipping spaces and symbols
		/// such as &amp;. For HUMMINGBIRD it is HUMINGBRD.
		/// </summary>
		public string Present() => new string(Phrase.Where(char.IsLetter).Distinct().ToArray());
	}

	/// <summary>
	/// Reads Database/english/english_&lt;difficulty&gt; from Resources and returns, for each child
	/// of the document's first node, the text of that child's first child, so a term shaped like
	/// &lt;term&gt;&lt;phrase&gt;THÉ&lt;/phrase&gt;… gives THÉ. The tests index this array with the
	/// same numbers they put in easyArray.
	/// </summary>
	static string[] Phrases(string difficulty)
	{
		var document = new XmlDocument();
		document.LoadXml(((TextAsset)Resources.Load("Database/english/english_" + difficulty)).text);
		return document.FirstChild.ChildNodes.Cast<XmlNode>().Select(n => n.ChildNodes[0].InnerText).ToArray();
	}

	[Fact]
	public void GuessingEveryLetterOfAnAmpersandPhraseWinsAndScores()
	{
		var scene = new Scene();
		// The first easy phrase containing & is forced by leaving its index as the only one in the
		// pool.
		int ampersand = Array.FindIndex(Phrases("easy"), p => p.Contains('&'));
		PlayerPrefsX.SetIntArray("easyArray", new[] { ampersand });
		scene.Play();
		Assert.Contains("&", scene.Shown());
		Assert.DoesNotContain(scene.Shown(), char.IsLetter);

		scene.Guess(scene.Absent(1));
		Game.Run(0.5f);
		Assert.Equal(Color.red, scene.KeyText(scene.Absent(1)[0]).color);
		Assert.True(scene.guess.bodyPartNo1.gameObject.activeSelf);
		scene.Guess(scene.Present());
		Assert.Equal(scene.Phrase, scene.Shown());
		// Every slot is open but the finished dialog waits, and it is expected within the
		// following 1.1 s.
		Assert.False(scene.guess.finishedDialog.gameObject.activeSelf);
		// Frames spent so far are two per present letter plus 28, so four distinct letters give 4
		// × 2 + 28 = 36 frames of Game.Frame each.
		float elapsed = (scene.Present().Length * 2 + 28) * Game.Frame;
		Game.Run(1.1f);

		Assert.True(scene.guess.finishedDialog.gameObject.activeSelf);
		Assert.True(scene.guess.won.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("newRankEngleski"));
		int score = PlayerPrefs.GetInt("CS");
		// With the one earlier miss, the bound is 1 × 50 + 120 − 1 × 10 − elapsed = 160 − elapsed,
		// with one point allowed either way.
		Assert.InRange(score, 1 * 50 + 120 - 1 * 10 - elapsed - 1, 1 * 50 + 120 - 1 * 10 - elapsed + 1);
		Assert.Contains("score LEADERBOARD_ID_PLACEHOLDER " + score, ((PlayGamesPlatform)Social.Active).recorded);

		// Forcing the same index again and replaying checks that keys start plain again and that a
		// full guess ends the round.
		PlayerPrefsX.SetIntArray("easyArray", new[] { ampersand });
		scene.screen.SetActive(false);
		scene.Play();
		Assert.Equal(Plain, scene.KeyText(scene.Present()[0]).color);
		scene.Guess(scene.Present());
		Assert.False(GuessWord.gameInProgress);
	}

	[Fact]
	public void OnANarrowScreenAWordWiderThanARowStaysOnTheFirstRow()
	{
		var scene = new Scene();
		// On a 1080 × 2400 portrait screen HUMMINGBIRD is wider than a row of slots, yet every
		// slot stays at y = −1 instead of wrapping.
		Screen.SetResolution(1080, 2400, true);
		int wide = Array.IndexOf(Phrases("easy"), "HUMMINGBIRD");
		PlayerPrefsX.SetIntArray("easyArray", new[] { wide, wide });
		scene.Play();
		Assert.All(scene.slots.Cast<Transform>(), slot => Assert.Equal(-1f, slot.position.y));
		scene.Guess(scene.Present());
		Assert.Equal("HUMMINGBIRD", scene.Shown());
	}

	[Fact]
	public void TheLastMissLosesAfterTheDelayAndDropsTheRankAndScore()
	{
		var scene = new Scene();
		// Rank 3 and 500 points are set so the loss can be seen to reset both to 0. Reading with
		// default −1 tells a stored 0 apart from a deleted key.
		PlayerPrefs.SetInt("newRankEngleski", 3);
		PlayerPrefs.SetInt("CS", 500);
		scene.Play();
		// At this rank a round allows eight misses, matching the eight body parts.
		Assert.Equal(8, scene.guess.numberOfTrys);

		scene.Guess(scene.Absent(8));
		// The loss lands between 3.5 s and 4.1 s after the eighth miss, by which time the last
		// body part shows and eye0 is hidden.
		Game.Run(3.5f);
		Assert.False(scene.guess.loseFinishedDialog.gameObject.activeSelf);
		Game.Run(0.6f);
		Assert.True(scene.guess.loseFinishedDialog.gameObject.activeSelf);
		Assert.True(scene.guess.lost.gameObject.activeSelf);
		Assert.True(scene.guess.bodyPartNo8.gameObject.activeSelf);
		Assert.False(scene.guess.eye0.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("newRankEngleski", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("CS", -1));
	}

	[Fact]
	public void TheTimerRunningOutLoses()
	{
		var scene = new Scene();
		// A one-second clock ends play within 1.1 s, but the lose dialog follows only after a
		// further delay of up to 4.1 s.
		scene.guess.timer = 1f;
		scene.Play();
		Game.Run(1.1f);
		Assert.False(GuessWord.gameInProgress);
		Game.Run(4.1f);
		Assert.True(scene.guess.loseFinishedDialog.gameObject.activeSelf);
	}

	[Fact]
	public void ATermIsNotDrawnAgainUntilItsPoolIsEmpty()
	{
		var scene = new Scene();
		string[] phrases = Phrases("easy");
		// Indices 3 and 7 are drawn once each in either order, and each draw removes its index
		// from easyArray. Once the pool is empty, the third draw leaves 398 indices.
		PlayerPrefsX.SetIntArray("easyArray", new[] { 3, 7 });
		scene.Play();
		string first = scene.Phrase;
		Assert.Contains(first, new[] { phrases[3], phrases[7] });
		Assert.Single(PlayerPrefsX.GetIntArray("easyArray"));

		scene.screen.SetActive(false);
		scene.Play();
		Assert.Equal(first == phrases[3] ? phrases[7] : phrases[3], scene.Phrase);
		Assert.Empty(PlayerPrefsX.GetIntArray("easyArray"));

		scene.screen.SetActive(false);
		scene.Play();
		Assert.Equal(398, PlayerPrefsX.GetIntArray("easyArray").Length);
	}

	[Fact]
	public void RankSixStopsTimeForTheMediumDialogUntilItsOk()
	{
		var scene = new Scene();
		// Rank 6 switches to medium terms with six tries and opens the medium dialog with
		// Time.timeScale at 0 until its OK button restores 1.
		PlayerPrefs.SetInt("currentRankEngleski", 6);
		scene.Play();
		Assert.True(scene.guess.mediumDialog.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(6, scene.guess.numberOfTrys);
		Assert.Contains(scene.Phrase, Phrases("medium"));

		Game.Tap(scene.mediumOk);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(scene.guess.mediumDialog.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[2]);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[18]);
	}

	[Fact]
	public void TheHintPanelOpensAndATapOnItClosesIt()
	{
		var scene = new Scene();
		scene.Play();
		Game.Tap(scene.hintButton);
		Assert.True(scene.hintLayout.gameObject.activeSelf);
		Game.Tap(scene.hintLayout);
		Assert.False(scene.hintLayout.gameObject.activeSelf);
	}

	[Fact]
	public void HoldingABaseLetterInFrenchOpensItsAccentsColouredByWhatWasGuessed()
	{
		// A one-term French easy file is written into the Resources folder of the test output and
		// removed in finally, even on failure.
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Database", "french");
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "french_easy.xml"), "<terms><term><phrase>THÉ</phrase><hint>Une boisson</hint><fact>Le thé vient de Chine.</fact><url>https://fr.wikipedia.org/wiki/Th%C3%A9</url></term></terms>");
		try
		{
			var scene = new Scene();
			// FLAG, SPEC and the language Francuski are set, and index 0 is the only entry, so THÉ
			// is drawn.
			PlayerPrefs.SetInt("FLAG", 1);
			PlayerPrefs.SetString("language", "Francuski");
			PlayerPrefs.SetInt("SPEC", 1);
			PlayerPrefsX.SetIntArray("easyArray", new[] { 0, 0 });
			scene.Play();
			Transform accents = scene.guess.ExtraLetters;

			Hold(scene.Key('E'));
			Assert.True(scene.guess.moreLetters.gameObject.activeSelf);
			// Holding E opens its four accented forms in this order, as clones of the accent
			// prefab.
			Assert.Equal(new[] { "É(Clone)", "È(Clone)", "Ê(Clone)", "Ë(Clone)" }, accents.Cast<Transform>().Select(t => t.name));
			// É is in THÉ, so tapping it opens that slot and closes the panel.
			Game.Tap(accents.GetChild(0));
			Assert.Equal("THÉ".Replace("T", "_").Replace("H", "_"), scene.Shown());
			Assert.False(scene.guess.moreLetters.gameObject.activeSelf);

			Hold(scene.Key('E'));
			Game.Tap(accents.GetChild(1));
			Game.Run(0.5f);
			Assert.True(scene.guess.bodyPartNo1.gameObject.activeSelf);
			Hold(scene.Key('E'));
			Color[] colours = accents.Cast<Transform>().Select(t => t.GetChild(0).GetComponent<TextMesh>().color).ToArray();
			// Accent colours follow the round: the guessed É is green (#249634), the missed È is
			// red and the rest stay plain. A new round resets them all to plain.
			Assert.Equal(new Color[] { GuessWord.hexToColor("#249634"), Color.red, Plain, Plain }, colours);

			Game.Tap(scene.guess.blur);
			scene.Guess("TH");
			Game.Run(1.1f);
			Assert.True(scene.guess.finishedDialog.gameObject.activeSelf);

			Game.Tap(scene.newGame);
			Hold(scene.Key('E'));
			Assert.All(accents.Cast<Transform>(), t => Assert.Equal(Plain, t.GetChild(0).GetComponent<TextMesh>().color));
		}
		finally
		{
			Directory.Delete(folder, true);
		}
	}

	/// <summary>
	/// Long press: presses at the key's screen point, holds for 1.1 s of game time and releases. It
	/// then runs frames so the accent panel is built before the caller reads it.
	/// </summary>
	static void Hold(Transform key)
	{
		Vector3 point = Camera.main.WorldToScreenPoint(key.position);
		Input.Press(point);
		Game.Run(1.1f);
		Input.Release(point);
		Game.Frames();
	}

	[Fact]
	public void TheBackButtonPausesNoResumesAndLeavingCountsAsALoss()
	{
		var scene = new Scene();
		scene.Play();
		Game.Tap(scene.guess.backButton);
		Assert.True(scene.guess.endSessionDialog.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[21]);
		string frozen = scene.guess.timerTextMesh.text;
		Game.Run(2f);
		Assert.Equal(frozen, scene.guess.timerTextMesh.text);

		Game.Tap(scene.no);
		Assert.False(scene.guess.endSessionDialog.gameObject.activeSelf);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[21]);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[2]);
		scene.Guess(scene.Absent(1));
		Assert.Equal(Color.red, scene.KeyText(scene.Absent(1)[0]).color);

		// Leaving from the pause dialog counts as a loss: newRankEngleski drops from 2 to 0, the
		// lost marker shows and play returns to the progress screen.
		PlayerPrefs.SetInt("newRankEngleski", 2);
		Game.Tap(scene.guess.backButton);
		Game.Tap(scene.leave);
		Assert.Equal(0, PlayerPrefs.GetInt("newRankEngleski", -1));
		Assert.True(scene.guess.lost.gameObject.activeSelf);
		Assert.False(scene.screen.activeSelf);
		Assert.True(scene.progress.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[1]);
	}

	[Fact]
	public void TheNewRoundButtonDrawsANewTermWithAFreshKeyboardAndAnEmptyGallows()
	{
		var scene = new Scene();
		PlayerPrefsX.SetIntArray("easyArray", new[] { 0, 1 });
		scene.Play();
		string first = scene.Phrase;
		// One correct letter and then eight misses, so the new round has a revealed slot and a
		// full gallows to reset.
		scene.Guess(scene.Present().Substring(0, 1) + scene.Absent(8));
		Game.Run(4.1f);
		Assert.True(scene.guess.loseFinishedDialog.gameObject.activeSelf);

		Game.Tap(scene.newGame);
		Assert.NotEqual(first, scene.Phrase);
		// The new term has one slot per non-space character, all closed, and every key is back to
		// its letter in the plain colour.
		Assert.Equal(scene.Phrase.Count(c => c != ' '), scene.slots.childCount);
		Assert.DoesNotContain(scene.Shown(), char.IsLetter);
		Assert.All(scene.keyboard.Cast<Transform>(), key =>
		{
			TextMesh text = key.GetChild(0).GetComponent<TextMesh>();
			Assert.Equal(key.name, text.text);
			Assert.Equal(Plain, text.color);
		});
		Assert.False(scene.guess.bodyPartNo1.gameObject.activeSelf);

		scene.Guess(scene.Absent(1));
		// The clock reads 1:59 right after the first tap, so it restarted from 120 instead of
		// continuing the lost round's time.
		Assert.Equal("1:59", scene.guess.timerTextMesh.text);
		Game.Run(0.5f);
		Assert.True(scene.guess.bodyPartNo1.gameObject.activeSelf);
	}
}
