/*
 * Drives the settings, language, reset and about screens through taps and checks what each tap
 * writes to PlayerPrefs and to the shared flags in SystemExitAndroid. Scenes are built under an
 * inactive root, fitted, and then tapped with Game.Tap. The flags in
 * SystemExitAndroid.showedScreenOrDialog act as the record of which screen or dialog is open. Each
 * move between screens is expected to set the slot of the new screen and clear the slot of the old
 * one. Native calls are read back from AndroidJavaObject.calls, and opened addresses from
 * Application.openedURLs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Settings, language, reset, about and credits.</summary>
public class SettingsTests
{
	/// <summary>
	/// Builds a toggle button whose "icons" child holds an "on" and an "off" object, in that order.
	/// </summary>
	static Transform Toggle(string name, Transform parent, float y)
	{
		Transform button = Game.Button(name, parent, 0f, y);
		Transform icons = Game.Make("icons", button).transform;
		Game.Make("on", icons);
		Game.Make("off", icons);
		return button;
	}

	/// <summary>
	/// Child 1 is the "icons" object, after the child that Game.Button places at index 0. A toggle
	/// counts as on only when "on" is active and "off" is inactive.
	/// </summary>
	static bool On(Transform toggle) => toggle.GetChild(1).GetChild(0).gameObject.activeSelf && !toggle.GetChild(1).GetChild(1).gameObject.activeSelf;

	[Fact]
	public void SettingsTogglesAreSavedAndItsButtonsOpenTheirScreens()
	{
		Game.Begin();
		PlaySounds sounds = Game.Sounds();
		GameObject scene = Game.Make("Scene", null, false);
		var backKey = scene.AddComponent<SystemExitAndroid>();
		backKey.pS = sounds;
		GameObject screen = Game.Make("Settings screen", scene.transform);
		var settings = screen.AddComponent<Settings>();
		settings.pS = sounds;
		settings.settingsScreen = screen.transform;
		string[] names = { "shop", "back", "music", "sound", "language", "tutorial", "rate", "more", "about", "reset", "notification" };
		// Button i is placed at y = 4 − 0.8·i, so the eleven buttons run from 4 for shop down to
		// −4 for notification.
		Transform[] buttons = names.Select((n, i) => Toggle(n, screen.transform, 4f - i * 0.8f)).ToArray();
		(settings.shopButton, settings.backButton, settings.musicButton, settings.soundButton) = (buttons[0], buttons[1], buttons[2], buttons[3]);
		(settings.languageButton, settings.tutorialButton, settings.rateButton, settings.moreButton) = (buttons[4], buttons[5], buttons[6], buttons[7]);
		(settings.aboutButton, settings.resetButton, settings.notificationButton) = (buttons[8], buttons[9], buttons[10]);
		settings.startMenuScreen = Game.Make("Start menu", scene.transform, false).transform;
		settings.languageScreen = Game.Make("Language", scene.transform, false).transform;
		settings.aboutScreen = Game.Make("About", scene.transform, false).transform;
		settings.shopScreen = Game.Make("Shop", scene.transform, false).transform;
		settings.tutorialScreen = Game.Make("Tutorial", scene.transform, false).transform;
		settings.resetDialog = Game.Make("Reset dialog", scene.transform, false).transform;
		settings.shopBackButton = Game.Make("Shop back", scene.transform, false).transform;
		settings.shopText = Game.Make("Shop text", scene.transform).transform;
		settings.flags = Game.Sprites(13);
		settings.flagHolder = Game.Make("Flag", scene.transform).AddComponent<SpriteRenderer>().transform;
		// Stored before activation so the start-up code has a flag index to read. The assertion
		// below expects flag sprite 4 in the holder.
		PlayerPrefs.SetInt("FLAG", 4);
		SetRandomCharacterMainScreen.karakteri = 3;
		scene.SetActive(true);
		Game.Frames();
		Assert.Same(settings.flags[4], settings.flagHolder.GetComponent<SpriteRenderer>().sprite);
		// Fitting places the music toggle's label child at x = −1.8125 and its icons at +1.8125.
		Assert.Equal(-1.8125f, settings.musicButton.GetChild(0).localPosition.x, 3);
		Assert.Equal(1.8125f, settings.musicButton.GetChild(1).localPosition.x, 3);
		Assert.True(On(settings.musicButton));

		// Tracks 0, 23, 24 and 25 are set playing so the music-off tap can be seen to stop all
		// four.
		foreach (int theme in new[] { 0, 23, 24, 25 })
		{
			sounds.sfxSounds[theme].Play();
		}
		Game.Tap(settings.musicButton);
		Assert.Equal("False", PlayerPrefs.GetString("music"));
		Assert.False(On(settings.musicButton));
		Assert.DoesNotContain(new[] { 0, 23, 24, 25 }, theme => sounds.sfxSounds[theme].isPlaying);
		// Switching music back on restarts track 24 only, and stores "True" under the "music" key.
		Game.Tap(settings.musicButton);
		Assert.Equal("True", PlayerPrefs.GetString("music"));
		Assert.True(On(settings.musicButton));
		Assert.True(sounds.sfxSounds[24].isPlaying);
		Game.Tap(settings.soundButton);
		Assert.Equal("False", PlayerPrefs.GetString("sound"));
		Assert.False(On(settings.soundButton));
		Game.Tap(settings.notificationButton);
		Assert.Equal("False", PlayerPrefs.GetString("notif"));
		Assert.False(On(settings.notificationButton));

		// Taps a button and checks that its screen opened and that its slot is set, with slot −1
		// meaning no slot is checked. It also checks that slot 5 was cleared. It then hides the
		// opened screen, shows settings again and sets slot 5 once more, so each call starts from
		// the same state.
		void Opens(Transform button, Transform opened, int slot)
		{
			Game.Tap(button);
			Assert.True(opened.gameObject.activeSelf);
			Assert.True(slot < 0 || SystemExitAndroid.showedScreenOrDialog[slot]);
			Assert.False(SystemExitAndroid.showedScreenOrDialog[5]);
			opened.gameObject.SetActive(false);
			screen.SetActive(true);
			SystemExitAndroid.showedScreenOrDialog[5] = true;
		}
		Opens(settings.languageButton, settings.languageScreen, 6);
		Opens(settings.aboutButton, settings.aboutScreen, 7);
		Opens(settings.resetButton, settings.resetDialog, 22);
		// The tutorial opens without a slot of its own but sets calledFromSettings.
		Opens(settings.tutorialButton, settings.tutorialScreen, -1);
		Assert.True(SystemExitAndroid.calledFromSettings);

		// Until checkInternet gets a reply, the shop tap opens nothing and only calls
		// noInternetConnection on the Android side.
		Game.Tap(settings.shopButton);
		Assert.False(settings.shopScreen.gameObject.activeSelf);
		Assert.Contains("noInternetConnection()", AndroidJavaObject.calls);
		// The message sends checkInternet the string the test uses to mark a live connection.
		// After that, the shop opens with slot 4 set, shows its own back button and sets
		// shopFromSettings.
		scene.SendMessage("checkInternet", "ima");
		Opens(settings.shopButton, settings.shopScreen, 4);
		Assert.True(settings.shopBackButton.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.shopFromSettings);

		// Rate and more open no screen. Each only adds its own Android call, in tap order.
		Game.Tap(settings.rateButton);
		Game.Tap(settings.moreButton);
		Assert.Equal(new[] { "RateUs()", "MoreGames()" }, AndroidJavaObject.calls.Skip(AndroidJavaObject.calls.Count - 2));
		// Back hides the settings screen, shows the start menu, sets slot 0 and clears slot 5.
		Game.Tap(settings.backButton);
		Assert.True(settings.startMenuScreen.gameObject.activeSelf);
		Assert.False(screen.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[0]);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[5]);
	}

	[Fact]
	public void AFlagSwitchesTheLanguageKeepingOnlyTheKeptKeys()
	{
		Game.Begin();
		GameObject scene = Game.Make("Scene", null, false);
		var localization = scene.AddComponent<Localization>();
		(localization.StandardFont, localization.Russian) = (new Font(), new Font());
		(localization.StandardFontMat, localization.RussianMat) = (new Material(), new Material());
		// Each text is registered under an index, with scale (2, 2, 1) and sorting order 5, so the
		// changes made when the language switches can be measured.
		TextMesh Text(int index, bool shadow)
		{
			GameObject text = Game.Make("text " + index, scene.transform);
			text.transform.localScale = new Vector3(2f, 2f, 1f);
			TextMesh mesh = text.AddComponent<TextMesh>();
			mesh.GetComponent<Renderer>().sortingOrder = 5;
			localization.texts.Add(new Localization.Texts { textTransform = text.transform, xmlIndex = index, makeBackgroundShadow = shadow });
			return mesh;
		}
		TextMesh rank = Text(7, true), shop = Text(23, false);
		GameObject languages = Game.Make("Language screen", scene.transform);
		var change = languages.AddComponent<ChangeLanguage>();
		(change.loc, change.pS, change.languageScreen) = (localization, Game.Sounds(), languages.transform);
		change.settingsSreen = Game.Make("Settings screen", scene.transform, false).transform;
		change.backButton = Game.Button("back", languages.transform, 0f, 4f);
		// The 13 flags sit five to a row, at x = −2 + i mod 5 and y = 2 − i / 5 using whole-number
		// division. For example, flag 7 sits at (0, 1). Each flag gets a "marks" child holding one
		// "mark".
		change.flags = Enumerable.Range(0, 13).Select(i =>
		{
			Transform flag = Game.Button("flag " + i, languages.transform, -2f + i % 5, 2f - i / 5);
			Game.Make("mark", Game.Make("marks", flag).transform);
			return flag;
		}).ToArray();

		// Seeds settings, progress for the other languages, the WS key and a non-empty easyArray.
		// The flag tap must then keep the first two groups, delete WS and empty the array.
		PlayerPrefs.SetInt("FL", 1);
		PlayerPrefs.SetString("sound", "False");
		PlayerPrefs.SetString("notif", "False");
		PlayerPrefs.SetInt("NOS", 4);
		PlayerPrefs.SetString("FWV", "110");
		PlayerPrefs.SetInt("SS", 1);
		PlayerPrefs.SetInt("BU", 5);
		PlayerPrefs.SetInt("SPEC", 1);
		PlayerPrefs.SetInt("savedRankEngleski", 2);
		PlayerPrefs.SetInt("currentRankSrpski", 7);
		PlayerPrefs.SetInt("HighScoreSrpski", 10);
		PlayerPrefs.SetInt("WS", 2);
		PlayerPrefsX.SetIntArray("easyArray", new[] { 1, 2 });
		// Activation fills the rank text for index 7 and gives it a child shadow text with the
		// same string, because makeBackgroundShadow is set.
		scene.SetActive(true);
		Assert.Equal("Neanderthal", rank.text);
		Assert.Equal("Neanderthal", rank.transform.GetChild(0).GetComponent<TextMesh>().text);

		// Picking flag 3 stores 3 under both FLAG and setovan_indeks_jezik_a, stores "Ruski" as
		// the language and calls SetLanguageID(3).
		Game.Tap(change.flags[3]);
		Assert.Equal(3, PlayerPrefs.GetInt("FLAG"));
		Assert.Equal(3, PlayerPrefs.GetInt("setovan_indeks_jezik_a"));
		Assert.Equal("Ruski", PlayerPrefs.GetString("language"));
		Assert.Contains("SetLanguageID(3)", AndroidJavaObject.calls);
		// Sound, notification and the other stored settings must come through the switch
		// unchanged.
		Assert.Equal(("False", "False", 4, "110", 1, 5, 1), (PlayerPrefs.GetString("sound"), PlayerPrefs.GetString("notif"), PlayerPrefs.GetInt("NOS"),
			PlayerPrefs.GetString("FWV"), PlayerPrefs.GetInt("SS"), PlayerPrefs.GetInt("BU"), PlayerPrefs.GetInt("SPEC")));
		Assert.Equal((2, 7, 10), (PlayerPrefs.GetInt("savedRankEngleski"), PlayerPrefs.GetInt("currentRankSrpski"), PlayerPrefs.GetInt("HighScoreSrpski")));
		// WS is deleted and easyArray is emptied, while FL, tuta and CHL all read as 1 after the
		// switch.
		Assert.False(PlayerPrefs.HasKey("WS"));
		Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("FL"), PlayerPrefs.GetInt("tuta"), PlayerPrefs.GetInt("CHL")));
		Assert.Empty(PlayerPrefsX.GetIntArray("easyArray", 0, 5));
		Assert.Equal(("Неандерталец", "Магазин"), (rank.text, shop.text));
		// The expected scale (1.6, 1.6, 0.8) is 0.8 times the original (2, 2, 1) on every axis.
		Assert.Equal(new Vector3(1.6f, 1.6f, 0.8f), rank.transform.localScale);
		Assert.Same(localization.Russian, rank.font);
		TextMesh shadow = rank.transform.GetChild(0).GetComponent<TextMesh>();
		// The shadow takes the same text and font, and its sorting order is 4, one below the
		// text's 5.
		Assert.Equal(("Неандерталец", 4), (shadow.text, shadow.GetComponent<Renderer>().sortingOrder));
		Assert.Same(localization.Russian, shadow.font);
		Assert.True(change.flags[3].GetChild(1).GetChild(0).gameObject.activeSelf);
		Assert.False(change.flags[0].GetChild(1).GetChild(0).gameObject.activeSelf);
		Assert.True(change.settingsSreen.gameObject.activeSelf);
		Assert.False(languages.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[5]);

		// Tapping the flag that is already chosen still closes the screen but leaves the WS key in
		// place.
		languages.SetActive(true);
		PlayerPrefs.SetInt("WS", 2);
		Game.Tap(change.flags[3]);
		Assert.True(PlayerPrefs.HasKey("WS"));
		Assert.False(languages.activeSelf);

		// A key press also changes the language. Here J is expected to select "Francuski", and the
		// shop text changes with it.
		Game.Key(KeyCode.J);
		Assert.Equal("Francuski", PlayerPrefs.GetString("language"));
		Assert.Equal("Boutique", shop.text);
	}

	[Fact]
	public void ResetWipesTheCurrentLanguagesProgressAndKeepsTheRest()
	{
		Game.Begin();
		GameObject dialog = Game.Make("Reset dialog", null, false);
		var reset = dialog.AddComponent<ResetScript>();
		reset.resetDialog = dialog.transform;
		reset.yesButton = Game.Button("yes", dialog.transform, -1f, 0f);
		reset.noButton = Game.Button("no", dialog.transform, 1f, 0f);
		PlayerPrefs.SetInt("FLAG", 1);
		PlayerPrefs.SetString("language", "Francuski");
		PlayerPrefs.SetString("music", "False");
		PlayerPrefs.SetInt("NOS", 3);
		PlayerPrefs.SetString("FWV", "100");
		PlayerPrefs.SetInt("currentRankFrancuski", 5);
		PlayerPrefs.SetInt("HighScoreFrancuski", 4);
		PlayerPrefs.SetInt("currentRankEngleski", 9);
		PlayerPrefs.SetInt("savedRankEngleski", 8);
		PlayerPrefs.SetInt("HighScoreEngleski", 7);
		PlayerPrefs.SetInt("CS", 900);
		dialog.SetActive(true);

		// "No" only closes the dialog. The French rank set earlier is still 5 afterwards.
		Game.Tap(reset.noButton);
		Assert.False(dialog.activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt("currentRankFrancuski"));

		// "Yes" closes the dialog, sets slot 5, clears slot 22 and deletes the progress keys for
		// the stored language, "Francuski", along with CS.
		dialog.SetActive(true);
		Game.Tap(reset.yesButton);
		Assert.False(dialog.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[5]);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[22]);
		Assert.False(PlayerPrefs.HasKey("currentRankFrancuski"));
		Assert.False(PlayerPrefs.HasKey("HighScoreFrancuski"));
		Assert.False(PlayerPrefs.HasKey("CS"));
		// The progress stored for "Engleski" and every setting survive the reset. FL, tuta and CHL
		// read as 1 afterwards.
		Assert.Equal((9, 8, 7), (PlayerPrefs.GetInt("currentRankEngleski"), PlayerPrefs.GetInt("savedRankEngleski"), PlayerPrefs.GetInt("HighScoreEngleski")));
		Assert.Equal(("False", 3, "100", 1, "Francuski"), (PlayerPrefs.GetString("music"), PlayerPrefs.GetInt("NOS"), PlayerPrefs.GetString("FWV"), PlayerPrefs.GetInt("FLAG"), PlayerPrefs.GetString("language")));
		Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("FL"), PlayerPrefs.GetInt("tuta"), PlayerPrefs.GetInt("CHL")));
	}

	[Fact]
	public void AboutOpensThePrivacyPageAndCreditsWhoseLinksOpen()
	{
		Game.Begin();
		GameObject scene = Game.Make("Scene", null, false);
		GameObject aboutScreen = Game.Make("About screen", scene.transform);
		var about = aboutScreen.AddComponent<About>();
		about.pS = Game.Sounds();
		about.aboutScreen = aboutScreen.transform;
		// Builds a wide button with a "right" child, which the fitting moves to the right-hand
		// side.
		Transform Wide(string name, float y)
		{
			Transform button = Game.Button(name, aboutScreen.transform, 0f, y);
			Game.Make("right", button);
			return button;
		}
		about.privacyButton = Wide("privacy", 1f);
		about.creditsButton = Wide("credits", -1f);
		about.backButton = Game.Button("back", aboutScreen.transform, -2f, 4f);
		about.settingsScreen = Game.Make("Settings", scene.transform, false).transform;
		GameObject creditsScreen = Game.Make("Credits screen", scene.transform, false);
		var credits = creditsScreen.AddComponent<CreditsScript>();
		(credits.creditsScreen, credits.aboutScreen) = (creditsScreen.transform, aboutScreen.transform);
		credits.link1 = Game.Button("link 1", creditsScreen.transform, 0f, 1f);
		credits.link2 = Game.Button("link 2", creditsScreen.transform, 0f, -1f);
		credits.backButton = Game.Button("back", creditsScreen.transform, -2f, 3f);
		about.creditsScreen = creditsScreen.transform;
		scene.SetActive(true);
		// After fitting, the privacy button's child 0 sits at −1.8125, the credits button's child
		// 1 at +1.8125, and the collider is 4.625 wide, which is twice 2.3125.
		Assert.Equal(-1.8125f, about.privacyButton.GetChild(0).localPosition.x, 3);
		Assert.Equal(1.8125f, about.creditsButton.GetChild(1).localPosition.x, 3);
		Assert.Equal(4.625f, about.privacyButton.GetComponent<BoxCollider>().size.x, 3);

		// The privacy tap opens the first address, and the credits tap swaps the about screen for
		// credits and sets slot 9.
		Game.Tap(about.privacyButton);
		Game.Tap(about.creditsButton);
		Assert.True(creditsScreen.activeSelf);
		Assert.False(aboutScreen.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[9]);
		Game.Tap(credits.link1);
		Game.Tap(credits.link2);
		// Exactly three addresses are expected, in tap order: one from privacy, then one from each
		// credits link.
		Assert.Equal(new[] { "https://www.studio.example/privacy-policy-for-free-apps/", "http://incompetech.com", "http://creativecommons.org/licenses/by/3.0/" }, Application.openedURLs);

		// Each back tap goes up one level, setting the slot of the parent screen and clearing the
		// slot of the screen it leaves.
		Game.Tap(credits.backButton);
		Assert.True(aboutScreen.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[7]);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[9]);
		Game.Tap(about.backButton);
		Assert.True(about.settingsScreen.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[5]);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[7]);
	}
}
