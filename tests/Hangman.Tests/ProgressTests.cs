/*
 * Exercises ProgressMenu and SaveDialogScript on a hand-built progress screen through the Engleski
 * rank keys in PlayerPrefs. The nested Scene writes the current, next and saved rank, the save
 * count and newTry before any component wakes, so each test picks its starting state by
 * constructor arguments alone. Tests then advance time with Game.Run or tap buttons, and check the
 * stored keys, the open dialogs and SystemExitAndroid.showedScreenOrDialog.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rank ladder, saves and their dialogs.</summary>
public class ProgressTests
{
	class Scene
	{
		public ProgressMenu menu;
		public GameObject screen;
		public SaveDialogScript saveDialog;

		/// <summary>Sets the language's ranks and saves, then opens the progress screen.</summary>
		public Scene(int current, int next, int saved, int saves, int newTry = 0)
		{
			Game.Begin();
			PlayerPrefs.SetInt("newTry", newTry);
			PlayerPrefs.SetInt("currentRankEngleski", current);
			PlayerPrefs.SetInt("newRankEngleski", next);
			PlayerPrefs.SetInt("savedRankEngleski", saved);
			PlayerPrefs.SetInt("NOS", saves);
			PlayerPrefs.SetInt("SS", 1);
			PlaySounds sounds = Game.Sounds();
			GPlaySkripta playGames = Game.Make("GPlay").AddComponent<GPlaySkripta>();
			Game.Frames();
			// The root is made with false and switched on only at the end, so no menu or dialog
			// component runs Awake or OnEnable before all its fields are wired.
			GameObject scene = Game.Make("Scene", null, false);
			screen = Game.Make("Progress screen", scene.transform);
			menu = screen.AddComponent<ProgressMenu>();
			(menu.pS, menu.gPS, menu.progressLayout) = (sounds, playGames, screen.transform);
			menu.saveButtonsHolder = Game.Make("Ranks", screen.transform).transform;
			menu.rankSaveButton = new Transform[16];
			menu.currentRankIcon = new Transform[16];
			menu.saveIcons = new Transform[16];
			// Sixteen rank rows spaced 1.7 units apart downwards, so row 3 sits at y = −5.1 under
			// the holder. Each row gets the same nested children: sprites with two nested
			// renderers, an icon with overlay and marker, and a saved marker made with false.
			for (int i = 0; i < 16; i++)
			{
				Transform row = menu.rankSaveButton[i] = Game.Button("rank " + i, menu.saveButtonsHolder, 0f, -1.7f * i);
				Transform sprites = Game.Make("sprites", row).transform;
				Game.Make("a", Game.Make("a", sprites).transform).AddComponent<SpriteRenderer>();
				Game.Make("b", Game.Make("b", sprites).transform).AddComponent<SpriteRenderer>();
				GameObject icon = Game.Make("icon", row);
				icon.AddComponent<SpriteRenderer>();
				Game.Make("overlay", icon.transform);
				Game.Make("marker", icon.transform);
				menu.currentRankIcon[i] = icon.transform;
				Transform marker = menu.saveIcons[i] = Game.Make("saved", row, false).transform;
				Game.Make("a", Game.Make("a", marker).transform).AddComponent<SpriteRenderer>();
				Game.Make("b", marker);
				Game.Make("c", Game.Make("c", marker).transform).AddComponent<SpriteRenderer>();
			}
			menu.playButton = Game.Button("play", screen.transform, 2.4f, -4f);
			menu.saveClick = Game.Button("save", screen.transform, -2.4f, -4f);
			menu.backButton = Game.Button("back", screen.transform, -2.4f, 4.5f);
			menu.shopButton = Game.Button("shop", screen.transform, 2.4f, 4.5f);
			menu.noOfSaves = Game.Make("saves", screen.transform).AddComponent<TextMesh>();
			menu.savesText = menu.noOfSaves;
			menu.gameSavedText = Game.Make("saved text", screen.transform).AddComponent<TextMesh>();
			menu.gameSavedText.text = "Game saved";
			(menu.anim, menu.anim1) = (screen.AddComponent<Animator>(), Game.Make("balance", screen.transform).AddComponent<Animator>());
			(menu.saveText, menu.playText, menu.hiddenCollider) = (Game.Make("save label", screen.transform).transform, Game.Make("play label", screen.transform).transform, Game.Make("hidden", screen.transform).transform);
			// Fields are set by name through reflection. GetField only finds public fields, so
			// renaming one on ProgressMenu makes GetField return null and SetValue throw.
			foreach (string name in new[] { "gameLayout", "startMenuLayout", "shopScreen", "alreadySavedDialog", "notEnoughSavesDialog", "shopBack", "ShopSaveDialog", "hightScoreLayout" })
			{
				typeof(ProgressMenu).GetField(name).SetValue(menu, Game.Make(name, scene.transform, false).transform);
			}
			GameObject dialog = Game.Make("Save dialog", scene.transform, false);
			saveDialog = dialog.AddComponent<SaveDialogScript>();
			(saveDialog.saveDialog, saveDialog.PM, saveDialog.pS, saveDialog.gameScreen, saveDialog.progressScren, saveDialog.notEnoughSaves) =
				(dialog.transform, menu, sounds, menu.gameLayout, screen.transform, menu.notEnoughSavesDialog);
			saveDialog.backButton = Game.Button("back", dialog.transform, -1f, 0f);
			saveDialog.saveButton = Game.Button("save", dialog.transform, 1f, 0f);
			menu.saveDialog = dialog.transform;
			// Index 1 is marked before activation, so the menu starts with it already set.
			SystemExitAndroid.showedScreenOrDialog[1] = true;
			scene.SetActive(true);
		}
	}

	[Fact]
	public void ANewRankIsAnimatedStoredUnlockedAndTheRecordScreenFollowsAtFour()
	{
		// Current 3, next 4, no saved rank and one save. The climb is expected to reach
		// currentRankEngleski between 1 s and 1.3 s.
		var scene = new Scene(3, 4, -1, 1);
		Game.Run(1f);
		Assert.Equal(3, PlayerPrefs.GetInt("currentRankEngleski"));
		Game.Run(0.3f);
		Assert.Equal(4, PlayerPrefs.GetInt("currentRankEngleski"));
		// The expected y is 10.15 − 1.7 × 3 = 5.05, compared to three decimals, and the 1.7
		// matches the row spacing above.
		Assert.Equal(10.15f - 1.7f * 3, scene.menu.saveButtonsHolder.localPosition.y, 3);
		Game.Run(0.6f);
		Assert.Contains("progress ACHIEVEMENT_ID_03 100", ((GooglePlayGames.PlayGamesPlatform)Social.Active).recorded);
		Assert.False(scene.menu.hightScoreLayout.gameObject.activeSelf);
		// The record screen for reaching rank 4 opens only after about 2.2 s more, and it stores 4
		// as HighScoreEngleski.
		Game.Run(2.2f);
		Assert.True(scene.menu.hightScoreLayout.gameObject.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("HighScoreEngleski"));
		Assert.True(SystemExitAndroid.showedScreenOrDialog[13]);
	}

	[Fact]
	public void SavingARankSpendsASaveAndItsDialogsGuardAgainstSavingAgain()
	{
		// With one save, saving rank 3 spends it: savedRankEngleski becomes 3, NOS drops to 0 and
		// the label reads x0. A second tap opens the already-saved dialog instead.
		var scene = new Scene(3, 3, -1, 1);
		Game.Tap(scene.menu.saveClick);
		Assert.True(scene.menu.saveIcons[3].gameObject.activeSelf);
		Assert.Equal((3, 0), (PlayerPrefs.GetInt("savedRankEngleski"), PlayerPrefs.GetInt("NOS")));
		Assert.Equal("x0", scene.menu.savesText.text);
		Assert.Equal("SaveToast(Game saved)", AndroidJavaObject.calls.Last());
		Game.Tap(scene.menu.saveClick);
		Assert.True(scene.menu.alreadySavedDialog.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[17]);

		// With zero saves and rank 3 already saved, a save on rank 5 opens the not-enough dialog
		// and leaves the saved rank at 3.
		scene = new Scene(5, 5, 3, 0);
		Game.Tap(scene.menu.saveClick);
		Assert.True(scene.menu.notEnoughSavesDialog.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[16]);
		Assert.Equal(3, PlayerPrefs.GetInt("savedRankEngleski"));
	}

	[Fact]
	public void PlayOnAnEvenRankOffersASaveWhoseBackPlaysAndWhoseSaveNeedsASave()
	{
		var scene = new Scene(2, 2, -1, 0);
		Game.Tap(scene.menu.playButton);
		Assert.True(scene.saveDialog.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[15]);
		Game.Tap(scene.saveDialog.backButton);
		Assert.True(scene.menu.gameLayout.gameObject.activeSelf);
		Assert.False(scene.screen.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[2]);

		scene.menu.gameLayout.gameObject.SetActive(false);
		scene.screen.SetActive(true);
		// The second pass starts from a reopened screen with continuePlayFlow cleared. With zero
		// saves, the dialog's save button swaps it for the not-enough dialog and clears index 15.
		SystemExitAndroid.continuePlayFlow = false;
		Game.Tap(scene.menu.playButton);
		Game.Tap(scene.saveDialog.saveButton);
		Assert.True(scene.menu.notEnoughSavesDialog.gameObject.activeSelf);
		Assert.False(scene.saveDialog.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[16]);
		Assert.False(SystemExitAndroid.showedScreenOrDialog[15]);
	}

	[Fact]
	public void AContinueResumesAtTheSavedRankAndPlayUsesItUp()
	{
		// With newTry 1 and rank 3 saved, building the scene already sets newRankEngleski to 3,
		// and current rank then moves from 5 to 3 within 1.3 s.
		var scene = new Scene(5, 0, 3, 0, 1);
		Assert.Equal(3, PlayerPrefs.GetInt("newRankEngleski"));
		Game.Run(1.3f);
		Assert.Equal(3, PlayerPrefs.GetInt("currentRankEngleski"));

		// Playing consumes the saved rank, so savedRankEngleski returns to −1 and newTry to 0.
		Game.Tap(scene.menu.playButton);
		Assert.Equal((-1, 0), (PlayerPrefs.GetInt("savedRankEngleski"), PlayerPrefs.GetInt("newTry")));
		Assert.True(scene.menu.gameLayout.gameObject.activeSelf);
		Assert.True(SystemExitAndroid.showedScreenOrDialog[2]);
	}
}
