using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for a test: a fresh world with the main camera, objects built as the scene would
/// hold them, taps, keys and frames.
/// </summary>
static class Game
{
	public const float Frame = 0.02f;

	/// <summary>Clears the world and the game's static state; preferences go to a new folder.</summary>
	public static void Begin()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "hangman-tests", Guid.NewGuid().ToString("N"));
		PlayGamesPlatform.refuseSignIn = false;
		SystemExitAndroid.showedScreenOrDialog = new bool[24];
		SystemExitAndroid.shopOnline = false;
		SystemExitAndroid.systemSoundOn = true;
		SystemExitAndroid.shopFromStart = SystemExitAndroid.shopFromSettings = SystemExitAndroid.shopFromProgress = false;
		SystemExitAndroid.calledFromSettings = SystemExitAndroid.continuePlayFlow = false;
		SystemExitAndroid.blinkSave = SystemExitAndroid.blinkBalance = false;
		Make("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
	}

	public static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		var made = new GameObject(name);
		made.transform.parent = parent;
		made.SetActive(active);
		return made;
	}

	/// <summary>A tappable object: a collider, and a child text as buttons have.</summary>
	public static Transform Button(string name, Transform parent, float x = 0f, float y = 0f)
	{
		GameObject button = Make(name, parent);
		button.transform.localPosition = new Vector3(x, y, 0f);
		button.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 1f);
		Make(name + " text", button.transform).AddComponent<TextMesh>().font = new Font();
		return button.transform;
	}

	/// <summary>PlaySounds with its 27 sources, as the scene holds it.</summary>
	public static PlaySounds Sounds()
	{
		var sounds = Make("Sounds").AddComponent<PlaySounds>();
		sounds.sfxSounds = new AudioSource[27];
		for (int i = 0; i < sounds.sfxSounds.Length; i++)
		{
			sounds.sfxSounds[i] = Make("sound " + i, sounds.transform).AddComponent<AudioSource>();
		}
		return sounds;
	}

	/// <summary>SetRandomCharacterMainScreen with the cables, characters, backgrounds and body parts
	/// it picks among (4 or 8 of each).</summary>
	public static SetRandomCharacterMainScreen Character(GameObject owner, PlaySounds sounds)
	{
		var character = owner.AddComponent<SetRandomCharacterMainScreen>();
		character.pS = sounds;
		foreach (var field in typeof(SetRandomCharacterMainScreen).GetFields().Where(f => f.FieldType == typeof(Transform)))
		{
			Transform variants = Make(field.Name, owner.transform).transform;
			int count = field.Name.StartsWith("character") || field.Name.StartsWith("bodyPart") ? 8 : 4;
			for (int i = 0; i < count; i++)
			{
				Make(field.Name + " " + i, variants);
			}
			field.SetValue(character, variants);
		}
		return character;
	}

	public static Sprite[] Sprites(int count)
	{
		var sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			sprites[i] = new Sprite { name = "sprite" + i };
		}
		return sprites;
	}

	public static void Frames(int count = 1)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.RunFrame(Frame);
			Assert.Empty(Engine.exceptions);
		}
	}

	public static void Run(float seconds) => Frames((int)Math.Ceiling(seconds / Frame - 1e-3));

	/// <summary>Press and release at the object's screen point, in two frames.</summary>
	public static void Tap(Transform target)
	{
		Vector3 point = Camera.main.WorldToScreenPoint(target.position);
		Input.Press(point);
		Frames();
		Input.Release(point);
		Frames();
	}

	public static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Frames();
	}
}
