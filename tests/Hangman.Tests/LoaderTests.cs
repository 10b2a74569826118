/*
 * Builds the loading scene by hand, runs it frame by frame, and checks each step in order. It
 * checks the start-up call to the activity, that the bar shrinks and gives way to the continue
 * button, and the scene load on tapping that button. It then sends the activity's messages as the
 * host would, and checks that only the first language is stored and that turning sound off reaches
 * SystemExitAndroid.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoaderTests
{
	[Fact]
	public void LoadingScreenRunsTheBarThenContinuesAndStoresTheFirstLanguage()
	{
		Game.Begin();
		// The scene starts inactive so every field below is set before the script wakes when the
		// scene is activated.
		GameObject scene = Game.Make("Loader scene", null, false);
		var loaderScript = scene.AddComponent<LoaderScript>();
		loaderScript.time = 2f;
		loaderScript.loader = Game.Make("bar", scene.transform).transform;
		loaderScript.loader.localScale = new Vector3(14f, 1f, 1f);
		loaderScript.fullButton = Game.Make("full button", scene.transform, false).transform;
		loaderScript.continueButton = Game.Button("continue", loaderScript.fullButton);
		loaderScript.sprites = Game.Sprites(13);
		loaderScript.language = Game.Make("flag", scene.transform).AddComponent<SpriteRenderer>();
		scene.SetActive(true);

		Game.Frames();
		Assert.Equal(new[] { "Startovanunity()" }, AndroidJavaObject.calls);
		// Run(1f) is ceil(1 / 0.02 - 0.001) = 50 frames. After it the bar has shrunk, but the full
		// button is still hidden.
		Game.Run(1f);
		Assert.True(loaderScript.loader.localScale.x < 14f);
		Assert.False(loaderScript.fullButton.gameObject.activeSelf);
		// Run(1.1f) is ceil(55 - 0.001) = 55 frames, so 106 frames (2.12 s) have run, just past
		// the 2 s loader time.
		Game.Run(1.1f);
		Assert.False(loaderScript.loader.gameObject.activeSelf);
		Assert.True(loaderScript.fullButton.gameObject.activeSelf);

		Game.Tap(loaderScript.continueButton);
		Assert.Equal(new[] { "Hangman Main Scene" }, SceneManager.loadedScenes);

		scene.SendMessage("SetLanguageLoader", "5");
		Assert.Equal("5", PlayerPrefs.GetString("LNG"));
		Assert.Equal(5, PlayerPrefs.GetInt("FLAG"));
		Assert.Same(loaderScript.sprites[5], loaderScript.language.sprite);
		// With FL set, a second language message changes neither LNG nor the flag sprite.
		PlayerPrefs.SetInt("FL", 1);
		scene.SendMessage("SetLanguageLoader", "2");
		Assert.Equal("5", PlayerPrefs.GetString("LNG"));
		Assert.Same(loaderScript.sprites[5], loaderScript.language.sprite);

		scene.SendMessage("CallStateListenerUnity", "turnOff");
		Assert.False(SystemExitAndroid.systemSoundOn);
	}
}
