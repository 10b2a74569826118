// The start: does the Android player's part for the game screen. It builds the objects the scene
// holds, wires the scripts' fields, runs the frames, and taps the on-screen key for each letter
// typed on standard input. Logs and the activity's calls go to standard error.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Each RunFrame advances the engine clock by this times Time.timeScale, so Run(0.5f) steps
	/// about 25 frames, perhaps one more from float rounding.
	/// </summary>
	const float Frame = 0.02f;

	static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		var made = new GameObject(name);
		made.transform.parent = parent;
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Keys are 0.5 boxes at least 0.6 apart, so the stub raycast under a key's centre hits only
	/// that key. The TextMesh must stay child 0, because AddLettersToKeyboards and the miss count
	/// both read GetChild(0).
	/// </summary>
	static Transform Button(string name, Transform parent, float x, float y)
	{
		GameObject button = Make(name, parent);
		button.transform.localPosition = new Vector3(x, y, 0f);
		button.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1f);
		TextMesh text = Make(name + " text", button.transform).AddComponent<TextMesh>();
		text.text = name;
		return button.transform;
	}

	static Transform WithVariants(string name, Transform parent, int count)
	{
		Transform made = Make(name, parent).transform;
		for (int i = 0; i < count; i++)
		{
			Make(name + " " + i, made);
		}
		return made;
	}

	static void Run(float seconds)
	{
		for (float t = 0f; t < seconds; t += Frame)
		{
			Engine.RunFrame(Frame);
		}
	}

	/// <summary>
	/// Maps the key's world position through the camera to a screen point, then presses and
	/// releases there in separate frames.
	/// </summary>
	static void Tap(Transform target)
	{
		Vector3 point = Camera.main.WorldToScreenPoint(target.position);
		Input.Press(point);
		Engine.RunFrame(Frame);
		Input.Release(point);
		Engine.RunFrame(Frame);
	}

	static void Main()
	{
		Make("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
		// The template slot sits under an inactive holder, so its own script never wakes; only the
		// copies made at run time do. Child 0, "letter", is the TextMesh that the loop below
		// reads.
		GameObject holder = Make("Prefabs", null, false);
		GameObject slot = Make("slot", holder.transform);
		slot.AddComponent<ShowLetterForCustomKeyboard>();
		Make("letter", slot.transform).AddComponent<TextMesh>();
		Make("line", slot.transform);

		// Main stays inactive while the fields are wired, so its scripts' Awake and OnEnable run
		// only after everything is set.
		GameObject main = Make("Main", null, false);
		PlaySounds sounds = Make("Sounds", main.transform).AddComponent<PlaySounds>();
		sounds.sfxSounds = Enumerable.Range(0, 27).Select(i => Make("sound " + i, sounds.transform).AddComponent<AudioSource>()).ToArray();
		SystemExitAndroid backKey = Make("System exit", main.transform).AddComponent<SystemExitAndroid>();
		backKey.pS = sounds;
		GPlaySkripta playGames = Make("GPlay", main.transform).AddComponent<GPlaySkripta>();
		Achievements achievements = Make("Achievements", main.transform).AddComponent<Achievements>();

		GameObject screen = Make("Game screen", null, false);
		Transform root = screen.transform;
		SetRandomCharacterMainScreen character = Make("Character", main.transform, false).AddComponent<SetRandomCharacterMainScreen>();
		character.pS = sounds;
		character.cables = WithVariants("cables", character.transform, 4);
		character.cable1 = WithVariants("cable1", root, 4);
		character.omceGameplay = WithVariants("noose", root, 4);
		character.backgrounds = WithVariants("backgrounds", character.transform, 4);
		character.backgroundInGame = WithVariants("background in game", root, 4);
		character.characters = WithVariants("characters", character.transform, 8);
		character.characters1 = WithVariants("characters1", root, 8);
		character.characters2 = WithVariants("characters2", root, 8);
		// Range(2, 7) yields 2 through 8, so parts[0] is "body part 2" and parts[6] is "body part
		// 8", each with 8 variants; the character and GuessWord share these transforms.
		Transform[] parts = Enumerable.Range(2, 7).Select(i => WithVariants("body part " + i, root, 8)).ToArray();
		(character.bodyPart2, character.bodyPart3, character.bodyPart4, character.bodyPart5) = (parts[0], parts[1], parts[2], parts[3]);
		(character.bodyPart6, character.bodyPart7, character.bodyPart8) = (parts[4], parts[5], parts[6]);
		character.gameObject.SetActive(true);

		GuessWord guess = screen.AddComponent<GuessWord>();
		AddLetterPrefabs letters = screen.AddComponent<AddLetterPrefabs>();
		Transform keyboard = Make("Keyboard", root).transform;
		// Nine keys a row: i % 9 is the column and i / 9 the row, so 'K' (i = 10) sits at x =
		// -1.9, y = -3.6, and the rows hold 9, 9 and 8 keys.
		for (int i = 0; i < 26; i++)
		{
			Button(((char)('A' + i)).ToString(), keyboard, -2.5f + i % 9 * 0.6f, -3f - i / 9 * 0.6f);
		}
		// The back button goes under root, not keyboard, so every keyboard child is a letter key
		// whose name starts with its letter.
		screen.AddComponent<AddLettersToKeyboards>().keyboardParent = keyboard;
		Transform slots = Make("Slots", root).transform;
		letters.wordLetterPrefab = slot;
		letters.lettersParentObject = slots.gameObject;
		letters.hintText = Make("hint", root).AddComponent<TextMesh>();
		letters.funFactText = Make("fun fact", root).AddComponent<UnityEngine.UI.Text>();

		Transform[] eyes = Enumerable.Range(0, 8).Select(i => Make("eye " + i, root).transform).ToArray();
		(guess.eye0, guess.eye1, guess.eye2, guess.eye3, guess.eye4, guess.eye5, guess.eye6, guess.eye7) = (eyes[0], eyes[1], eyes[2], eyes[3], eyes[4], eyes[5], eyes[6], eyes[7]);
		guess.bodyPartNo1 = character.omceGameplay;
		(guess.bodyPartNo2, guess.bodyPartNo3, guess.bodyPartNo4, guess.bodyPartNo5) = (parts[0], parts[1], parts[2], parts[3]);
		(guess.bodyPartNo6, guess.bodyPartNo7, guess.bodyPartNo8) = (parts[4], parts[5], parts[6]);
		guess.sRCMS = character;
		guess.timer = 120f;
		guess.LettersParentObject = keyboard;
		guess.pS = sounds;
		guess.gPS = playGames;
		guess.ach = achievements;
		guess.timerTextMesh = Make("timer", root).AddComponent<TextMesh>();
		guess.backButton = Button("back", root, -2.3f, 4.5f);
		guess.won = Make("won", root, false).transform;
		guess.lost = Make("lost", root, false).transform;
		guess.finishedDialog = Make("finished dialog", root, false).transform;
		guess.loseFinishedDialog = Make("lose finished dialog", root, false).transform;
		guess.endSessionDialog = Make("exit session dialog", root, false).transform;
		guess.specialCharactersDialog = Make("special characters dialog", root, false).transform;
		guess.mediumDialog = Make("medium dialog", root, false).transform;
		guess.hardDialog = Make("hard dialog", root, false).transform;
		guess.moreLetters = Make("more letters", root, false).transform;
		guess.ExtraLetters = Make("extra letters", guess.moreLetters).transform;
		guess.blur = Make("blur", root, false).transform;
		guess.gradationHolder = Make("grade", root).AddComponent<SpriteRenderer>();
		guess.gradationSprites = Enumerable.Range(0, 6).Select(i => new Sprite { name = "grade " + i }).ToArray();
		guess.stars = Enumerable.Range(0, 3).Select(i => Make("star " + i, root).transform).ToArray();

		// Main runs a frame before the game screen is switched on, so by then its scripts have had
		// Awake, OnEnable and Start.
		main.SetActive(true);
		Engine.RunFrame(Frame);
		screen.SetActive(true);
		Engine.RunFrame(Frame);

		string language = PlayerPrefs.GetString("language", "Engleski");
		Console.WriteLine("Hangman: type letters and press Enter to tap them on the keyboard; quit stops.");
		while (true)
		{
			string phrase = AddLetterPrefabs.contentToLoadFromXml;
			string shown = new string(phrase.Select((c, i) =>
			{
				// Slot i is the object named "i(Clone)". A missing slot or a blank letter shows
				// '_', and spaces stay spaces: phrase "AB C" with only slot 0 showing "A" prints
				// "A _   _".
				GameObject found = GameObject.Find(i + "(Clone)");
				string text = found == null ? " " : found.transform.GetChild(0).GetComponent<TextMesh>().text;
				return c == ' ' ? ' ' : string.IsNullOrWhiteSpace(text) ? '_' : text[0];
			}).ToArray());
			// Misses are keys whose letter is red; AddLettersToKeyboards resets each key to
			// another colour when the screen is enabled.
			int misses = keyboard.Cast<Transform>().Count(key => key.GetChild(0).GetComponent<TextMesh>().color == Color.red);
			Console.WriteLine(string.Join(" ", shown.ToCharArray()));
			Console.WriteLine("Hint: " + letters.hintText.text + "   Misses: " + misses + " of " + guess.numberOfTrys + "   Time left: " + guess.timerTextMesh.text);

			if (guess.finishedDialog.gameObject.activeSelf || guess.loseFinishedDialog.gameObject.activeSelf)
			{
				Console.WriteLine((guess.finishedDialog.gameObject.activeSelf ? "Won" : "Lost") + "! The phrase was " + phrase
					+ ". New rank: " + PlayerPrefs.GetInt("newRank" + language, 0) + ", score: " + PlayerPrefs.GetInt("CS", 0));
				return;
			}
			Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null || line.Trim().ToLowerInvariant() == "quit")
			{
				return;
			}
			// Only A to Z pass after upper-casing, so "k1!" taps just K; each tap gets half a
			// second of frames before the next.
			foreach (char c in line.ToUpperInvariant().Where(c => c >= 'A' && c <= 'Z'))
			{
				Tap(keyboard.Cast<Transform>().First(key => key.name[0] == c));
				Run(0.5f);
			}
			// Then runs frames for up to 5 seconds while GuessWord.gameInProgress is false and
			// neither end dialog is active, before printing and prompting again.
			for (float waited = 0f; !GuessWord.gameInProgress && waited < 5f && !guess.finishedDialog.gameObject.activeSelf && !guess.loseFinishedDialog.gameObject.activeSelf; waited += Frame)
			{
				Engine.RunFrame(Frame);
			}
		}
	}
}
