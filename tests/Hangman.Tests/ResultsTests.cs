/*
 * Drives the end-of-round flow on a hand-built scene. The won and lost panels grow in and continue
 * to the WonLost results screen, which lays out the term, wraps its link, reveals its buttons on a
 * timer and leads on to the progress or highest-rank screens. The second test builds
 * NewRecordScript and HighestIntelligenceScript through one generic helper and checks their
 * captions, the picture files written under persistentDataPath and the Android calls made.
 * Outcomes are read from GameObject activity, PlayerPrefs, showedScreenOrDialog and the last
 * AndroidJavaObject call.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The round's results and the record screens.</summary>
public class ResultsTests
{
	/// <summary>
	/// Makes count children of parent named rays 0, rays 1 and so on, each with a SpriteRenderer,
	/// returned in creation order so rays[0] is rays 0.
	/// </summary>
	static SpriteRenderer[] Rays(Transform parent, int count) =>
		Enumerable.Range(0, count).Select(i => Game.Make("rays " + i, parent).AddComponent<SpriteRenderer>()).ToArray();

	[Fact]
	public void AFinishedRoundGrowsInAndContinuesToResultsThatShareLinkAndMoveOn()
	{
		Game.Begin();
		// The static term and its link are set before the scene exists, so the results screen
		// shows this term and the more-info button opens this link.
		AddLetterPrefabs.contentToLoadFromXml = "ROCK & ROLL";
		AddLetterPrefabs.urlToLoadFromXml = "https://en.wikipedia.org/wiki/Rock_and_roll";
		PlayerPrefs.SetInt("currentRankEngleski", 3);
		PlayerPrefs.SetInt("FLAG", 2);
		PlaySounds sounds = Game.Sounds();
		// The slot prefab lies under a holder made with false: a ShowLetterForCustomKeyboard root
		// with its TextMesh child first and a line second, and the letter check below reads
		// GetChild(0) of each copy.
		GameObject holder = Game.Make("Prefabs", null, false);
		GameObject slot = Game.Make("slot", holder.transform);
		slot.AddComponent<ShowLetterForCustomKeyboard>();
		Game.Make("letter", slot.transform).AddComponent<TextMesh>();
		Game.Make("line", slot.transform);
		GameObject scene = Game.Make("Scene", null, false);
		SetRandomCharacterMainScreen character = Game.Character(Game.Make("Character", scene.transform, false), sounds);
		Transform game = Game.Make("Game screen", scene.transform).transform;
		Transform progress = Game.Make("Progress screen", scene.transform, false).transform;

		GameObject wonPanel = Game.Make("Won panel", game);
		var won = wonPanel.AddComponent<AnimateResultsScript>();
		(won.finishedDIalog, won.gamesScreen, won.pS, won.sRCMS) = (wonPanel.transform, game, sounds, character);
		(won.holder, won.nextText) = (Game.Make("holder", wonPanel.transform).transform, Game.Make("next text", wonPanel.transform).transform);
		SpriteRenderer[] rays = Rays(wonPanel.transform, 8);
		(won.rays1, won.rays2, won.rays3, won.rays4, won.rays5, won.rays6, won.rays7, won.rays8) = (rays[0], rays[1], rays[2], rays[3], rays[4], rays[5], rays[6], rays[7]);
		won.continueButton = Game.Button("continue", won.holder, 0f, -1f);
		GameObject lostPanel = Game.Make("Lost panel", game, false);
		var lost = lostPanel.AddComponent<AnimateResultsLostScript>();
		(lost.finishedDIalog, lost.gamesScreen, lost.pS, lost.sRCMS, lost.rays) = (lostPanel.transform, game, sounds, character, Rays(lostPanel.transform, 1)[0]);
		(lost.holder, lost.nextText) = (Game.Make("holder", lostPanel.transform).transform, Game.Make("next text", lostPanel.transform).transform);
		lost.continueButton = Game.Button("continue", lost.holder, 0f, -1f);

		GameObject results = Game.Make("Results screen", scene.transform, false);
		won.wonLostScreen = lost.wonLostScreen = results.transform;
		var wonLost = results.AddComponent<WonLost>();
		(wonLost.sRCMS, wonLost.pS, wonLost.winLostLayout, wonLost.progressLayout, wonLost.wordLetterPrefab, wonLost.sprites) = (character, sounds, results.transform, progress, slot, Game.Sprites(16));
		wonLost.lettersParentObject = Game.Make("letters", results.transform);
		wonLost.anlien = Game.Make("alien", results.transform).transform;
		Game.Make("picture", wonLost.anlien).AddComponent<SpriteRenderer>();
		// Plain transforms are assigned by public field name, so a renamed field makes GetField
		// return null and SetValue throw.
		foreach (string name in new[] { "nextText", "shareText", "cloudText", "cloudTitle", "cloudBackground", "startScreen" })
		{
			typeof(WonLost).GetField(name).SetValue(wonLost, Game.Make(name, results.transform).transform);
		}
		wonLost.highestDialog = Game.Make("highest dialog", scene.transform, false).transform;
		(wonLost.anim, wonLost.animNext, wonLost.animShare) = (results.AddComponent<Animator>(), Game.Make("a1", results.transform).AddComponent<Animator>(), Game.Make("a2", results.transform).AddComponent<Animator>());
		wonLost.shareButtonTransform = Game.Make("share holder", results.transform).transform;
		wonLost.shareButton = Game.Button("share", wonLost.shareButtonTransform, -1.5f, -4f);
		wonLost.nextButtonTransform = Game.Make("next holder", results.transform).transform;
		wonLost.nextButton = Game.Button("next", wonLost.nextButtonTransform, 1.5f, -4f);
		wonLost.moreInfoButton = Game.Button("more info", results.transform, 0f, -2.5f);
		var term = results.AddComponent<ResultsTextScript>();
		(term.textMesh, term.startPosition) = (Game.Make("term", results.transform).AddComponent<TextMesh>(), 1f);
		(term.textMesh.font, term.textTransform) = (new Font(), term.textMesh.transform);
		var link = results.AddComponent<OpenURL>();
		link.urlHolder = Game.Button("link", results.transform, 0f, -3.2f);
		link.urlText = link.urlHolder.GetChild(0).GetComponent<TextMesh>();
		(link.urlText.text, link.urlText.font) = ("https://en.wikipedia.org/wiki/Hangman_(game)", new Font());
		GameObject record = Game.Make("High score layout", scene.transform, false);
		var highScore = record.AddComponent<HighScore>();
		(highScore.highScoreLayout, highScore.wonLostLayout) = (record.transform, results.transform);
		highScore.nextButtton = Game.Button("next", record.transform, 0f, 0f);
		scene.SetActive(true);

		// The holder starts at scale (0, 0, 1) and grows to 0.9 on each axis within 0.6 s.
		Assert.Equal(new Vector3(0f, 0f, 1f), won.holder.localScale);
		Game.Run(0.6f);
		Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), won.holder.localScale);
		Game.Tap(won.continueButton);
		Assert.True(results.activeSelf);
		Assert.False(game.gameObject.activeSelf || wonPanel.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[3]);
		// One more frame lets the results screen build its letter slots and term text before they
		// are read.
		Game.Frames();
		// There is one slot per non-space character, & included, so the texts join to ROCK&ROLL.
		Assert.Equal("ROCK&ROLL", string.Concat(wonLost.lettersParentObject.transform.Cast<Transform>().Select(t => t.GetChild(0).GetComponent<TextMesh>().text)));
		// The term is split into the lines ROCK & and ROLL, each keeping a trailing space, and is
		// placed at startPosition 1 on y.
		Assert.Equal("ROCK & \nROLL ", term.textMesh.text);
		Assert.Equal(new Vector3(0f, 1f, 0f), term.textTransform.localPosition);
		// The link text is wrapped, not cut: every line is 1 to 8 characters, and the lines joined
		// back give the full address.
		string[] lines = link.urlText.text.Split('\n');
		Assert.All(lines, line => Assert.InRange(line.Length, 1, 8));
		Assert.Equal("https://en.wikipedia.org/wiki/Hangman_(game)", string.Concat(lines));
		Assert.False(wonLost.cloudText.gameObject.activeSelf || wonLost.shareButtonTransform.gameObject.activeSelf || wonLost.nextButtonTransform.gameObject.activeSelf);
		// The cloud text appears after 1.2 s, and the share and next buttons after another 1.2 s.
		Game.Run(1.2f);
		Assert.True(wonLost.cloudText.gameObject.activeSelf);
		Game.Run(1.2f);
		Assert.True(wonLost.shareButtonTransform.gameObject.activeSelf && wonLost.nextButtonTransform.gameObject.activeSelf);

		Game.Tap(wonLost.shareButton);
		// FLAG was set to 2 above, and the share call carries 2.
		Assert.Equal("ShareApp(2)", AndroidJavaObject.calls.Last());
		// More info opens the term's own link, while the link button opens the address in its own
		// text.
		Game.Tap(wonLost.moreInfoButton);
		Assert.Equal("OpenURL(https://en.wikipedia.org/wiki/Rock_and_roll)", AndroidJavaObject.calls.Last());
		Game.Tap(link.urlHolder);
		Assert.Equal("OpenURL(https://en.wikipedia.org/wiki/Hangman_(game))", AndroidJavaObject.calls.Last());
		Game.Tap(wonLost.nextButton);
		Assert.True(progress.gameObject.activeSelf);
		Assert.False(results.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[1]);

		// With rank 15 and WS 2, two passes through next each store 15 as newRankEngleski, but
		// only the first shows the highest dialog. The second pass goes to progress and sets index
		// 1, and HLOI ends at 1.
		PlayerPrefs.SetInt("currentRankEngleski", 15);
		PlayerPrefs.SetInt("WS", 2);
		for (int time = 0; time < 2; time++)
		{
			results.SetActive(true);
			Game.Run(2.5f);
			Game.Tap(wonLost.nextButton);
			Assert.Equal(15, PlayerPrefs.GetInt("newRankEngleski"));
			Assert.Equal(time == 0, wonLost.highestDialog.gameObject.activeSelf);
			Assert.Equal(time != 0, SystemExitAndroid.showedScreenOrDialog[1]);
			wonLost.highestDialog.gameObject.SetActive(false);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("HLOI"));
		// Re-enabling the results screen twice leaves the wrapped link as it was, with no second
		// wrapping.
		Assert.Equal(string.Join("\n", lines), link.urlText.text);

		results.SetActive(false);
		game.gameObject.SetActive(true);
		lostPanel.SetActive(true);
		Game.Run(0.6f);
		Game.Tap(lost.continueButton);
		Assert.True(results.activeSelf);
		Assert.False(game.gameObject.activeSelf);

		results.SetActive(false);
		record.SetActive(true);
		Game.Tap(highScore.nextButtton);
		Assert.False(record.activeSelf);
		Assert.True(results.activeSelf);
	}

	[Fact]
	public void RecordScreensNameTheRankAndShareOrSaveAPictureOfIt()
	{
		Game.Begin();
		// With newRankEngleski 4, the new-record caption is expected to name the text registered
		// at xmlIndex 4.
		PlayerPrefs.SetInt("FL", 1);
		PlayerPrefs.SetInt("newRankEngleski", 4);
		GameObject scene = Game.Make("Scene", null, false);
		var localization = scene.AddComponent<Localization>();
		// Registers a new TextMesh with Localization under the given xmlIndex and returns it.
		TextMesh Text(int index)
		{
			TextMesh text = Game.Make("text " + index, scene.transform).AddComponent<TextMesh>();
			localization.texts.Add(new Localization.Texts { textTransform = text.transform, xmlIndex = index });
			return text;
		}
		// Builds a record screen of type T and sets the fields both record scripts share by name:
		// five buttons one unit apart from x = −2, two layouts, three 13-sprite sets with their
		// renderers, and the shared texts. Reflection ties T to these exact public field names,
		// and any missing one throws.
		T Screen<T>(string name) where T : MonoBehaviour
		{
			GameObject layout = Game.Make(name, scene.transform);
			T script = layout.AddComponent<T>();
			string[] buttons = { "iksButton", "shareButton", "shareToFacebook", "shareToTwitter", "saveToGalery" };
			for (int i = 0; i < buttons.Length; i++)
			{
				typeof(T).GetField(buttons[i]).SetValue(script, Game.Button(buttons[i], layout.transform, -2f + i, 0f));
			}
			foreach (string field in new[] { "gameLayout", "wonLostLayout" })
			{
				typeof(T).GetField(field).SetValue(script, Game.Make(field, layout.transform).transform);
			}
			foreach (string field in new[] { "iOS", "android", "wPS" })
			{
				typeof(T).GetField(field).SetValue(script, Game.Sprites(13));
			}
			foreach (string field in new[] { "iOSRender", "androidRender", "wpsRender" })
			{
				typeof(T).GetField(field).SetValue(script, Game.Make(field, layout.transform).AddComponent<SpriteRenderer>());
			}
			typeof(T).GetField("newRecordLayout").SetValue(script, layout.transform);
			typeof(T).GetField("pS").SetValue(script, Game.Sounds());
			typeof(T).GetField("rTexture").SetValue(script, new RenderTexture());
			typeof(T).GetField("mainCamera").SetValue(script, Camera.main);
			typeof(T).GetField("tMesh").SetValue(script, Game.Make("record text", layout.transform).AddComponent<TextMesh>());
			typeof(T).GetField("levelText").SetValue(script, Text(16));
			typeof(T).GetField("imageSavedText").SetValue(script, Text(18));
			return script;
		}
		var newRecord = Screen<NewRecordScript>("New record");
		(newRecord.worm, newRecord.dog, newRecord.neanderthal, newRecord.philosopher, newRecord.cyborg) = (Text(1), Text(4), Text(7), Text(10), Text(13));
		(newRecord.sprites, newRecord.sRender) = (Game.Sprites(16), Game.Make("rank", scene.transform).AddComponent<SpriteRenderer>());
		var highest = Screen<HighestIntelligenceScript>("Highest");
		highest.alien = Text(15);
		// The highest screen is switched off before the scene activates, so only the new-record
		// screen starts now.
		highest.gameObject.SetActive(false);
		scene.SetActive(true);
		Assert.Equal("New record: Dog!", newRecord.tMesh.text);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[13]);

		// The share picture goes to a Share folder under persistentDataPath. It is expected 0.3 s
		// after the tap and must start with the four listed bytes.
		string share = Path.Combine(Application.persistentDataPath, "Share");
		Game.Tap(newRecord.shareButton);
		Game.Run(0.3f);
		string picture = Path.Combine(share, "Hangman0.png");
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(picture).Take(4));
		Assert.Equal("ShareImage(" + share + "/Hangman0.png)", AndroidJavaObject.calls.Last());
		Game.Tap(newRecord.saveToGalery);
		Game.Run(1.6f);
		string saved = Application.persistentDataPath + "/ScreenShots/Hangman0.png";
		Assert.True(File.Exists(saved));
		Assert.Equal("SaveToastImg(Image saved, " + saved + ")", AndroidJavaObject.calls.Last());
		// Closing deletes the whole Share folder, hides the screen and sets index 1.
		Game.Tap(newRecord.iksButton);
		Assert.False(Directory.Exists(share));
		Assert.False(newRecord.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[1]);

		highest.gameObject.SetActive(true);
		Assert.Equal("New record: Alien!", highest.tMesh.text);
		Game.Tap(highest.shareToTwitter);
		Game.Run(0.3f);
		// After the Share folder was removed, the share file is again Hangman0.png. The gallery
		// save, with Hangman0.png still in ScreenShots, is expected as Hangman1.png.
		Assert.Equal("ShareTW(" + share + "/Hangman0.png)", AndroidJavaObject.calls.Last());
		Game.Tap(highest.saveToGalery);
		Game.Run(0.3f);
		saved = Application.persistentDataPath + "/ScreenShots/Hangman1.png";
		Assert.True(File.Exists(saved));
		Assert.Equal("SaveToastImg(Image saved, " + saved + ")", AndroidJavaObject.calls.Last());
		// Index 14 is set by hand so that closing the highest screen can be seen to clear it.
		SystemExitAndroid.showedScreenOrDialog[14] = true;
		Game.Tap(highest.iksButton);
		Assert.False(Directory.Exists(share));
		Assert.False(highest.gameObject.activeSelf);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[14]);
	}
}
