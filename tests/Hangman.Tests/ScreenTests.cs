/*
 * Drives the game's screen components through short scenes built with the Game helpers and checks
 * what each leaves behind. The checks cover sound playback, layout that fits the screen, press
 * feedback on buttons, a draggable list and falling rain. Each test starts with Game.Begin, and
 * most build their objects under an inactive root that is switched on only after every field is
 * wired. Time then advances only through Game.Run and Game.Frames, so each assertion reads the
 * state at a known point in simulated time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Sounds, fitting to the screen, button feedback, scrolling, rain.</summary>
public class ScreenTests
{
	[Fact]
	public void SoundsPlayRestartWaitStopPauseFadeAndMute()
	{
		Game.Begin();
		PlaySounds sounds = Game.Sounds();
		AudioSource[] sfx = sounds.sfxSounds;
		// Letting index 1 run for half a second gives it a nonzero time, so the zero time asserted
		// after PustiZvuk shows that the call restarts the clip rather than leaving it running.
		sfx[1].Play();
		Game.Run(0.5f);
		sounds.PustiZvuk(1);
		Assert.True(sfx[1].isPlaying);
		Assert.Equal(0f, sfx[1].time);

		// The delay is 0.5 s. The 0.4 s step must leave index 3 silent, and the further 0.2 s step
		// (0.6 s in total) must find it playing.
		sounds.PustiZvukSaKasnjenjem(3, 0.5f);
		Game.Run(0.4f);
		Assert.False(sfx[3].isPlaying);
		Game.Run(0.2f);
		Assert.True(sfx[3].isPlaying);
		// ZustaviZvuk both stops the clip and rewinds it to zero. PauzirajZvuk, further down,
		// keeps the 0.3 s position.
		sounds.ZustaviZvuk(3);
		Assert.False(sfx[3].isPlaying);
		Assert.Equal(0f, sfx[3].time);

		sfx[4].Play();
		Game.Run(0.3f);
		sounds.PauzirajZvuk(4);
		Assert.False(sfx[4].isPlaying);
		Assert.Equal(0.3f, sfx[4].time, 3);

		// Ten frames after ZustaviZvukFadeOut the volume is expected near 0.6. Twenty more frames
		// take it below 0.02 and clear the fadeout flag, so the fade runs over frames rather than
		// stopping at once.
		sfx[26].Play();
		sounds.ZustaviZvukFadeOut(26);
		Game.Frames(10);
		Assert.InRange(sfx[26].volume, 0.55f, 0.65f);
		Game.Frames(20);
		Assert.True(sfx[26].volume < 0.02f);
		Assert.False(sounds.fadeout);

		// VolumeDown and VolumeUp are checked against every source in sfxSounds, not only the ones
		// played above.
		sounds.VolumeDown();
		Assert.All(sfx, s => Assert.True(s.mute));
		sounds.VolumeUp();
		Assert.All(sfx, s => Assert.False(s.mute));
	}

	[Fact]
	public void IconsButtonsTextsAndLayersFitTheScreen()
	{
		Game.Begin();
		GameObject scene = Game.Make("Scene", null, false);
		var icons = scene.AddComponent<MakeIconsNiceForAll>();
		icons.local_Y = 1.5f;
		// The four icons are fitted as one row, and the row's height comes from local_Y, which is
		// 1.5 here.
		icons.iconsRow = Enumerable.Range(0, 4).Select(i => Game.Make("icon " + i, scene.transform).transform).ToArray();
		var left = Game.Make("left pin", scene.transform).AddComponent<TitleBackExitButtonScript>();
		(left.x, left.leftOrRight, left.offSet) = (Game.Make("back", scene.transform).transform, true, 0.5f);
		var right = Game.Make("right pin", scene.transform).AddComponent<TitleBackExitButtonScript>();
		(right.x, right.leftOrRight, right.offSet) = (Game.Make("exit", scene.transform).transform, false, 0.5f);
		GameObject title = Game.Make("title", scene.transform);
		title.AddComponent<TextMesh>();
		var layer = title.AddComponent<TextLayer>();
		(layer.NazivLayera, layer.sortingOrder) = ("UI", 3);
		TextMesh Words(string name)
		{
			TextMesh text = Game.Make(name, scene.transform).AddComponent<TextMesh>();
			(text.text, text.font) = ("THE QUICK BROWN FOX JUMPS", new Font());
			return text;
		}
		var fit = Game.Make("fit", scene.transform).AddComponent<FitTextNicelyForAllResolutions>();
		(fit.textMesh, fit.max_size, fit.startPosition) = (Words("fit text"), 5f, 1f);
		fit.textTransform = fit.textMesh.transform;
		var fitText = Game.Make("fit twin", scene.transform).AddComponent<FitTextNicelyForAllResolutionsText>();
		(fitText.textMesh, fitText.addBoxCollider) = (Words("twin text"), true);
		fitText.textTransform = fitText.textMesh.transform;
		var plainTwin = Game.Make("plain twin", scene.transform).AddComponent<FitTextNicelyForAllResolutionsText>();
		plainTwin.textMesh = Words("plain twin text");
		plainTwin.textTransform = plainTwin.textMesh.transform;
		// The scroller is switched off before the scene starts. The enabled check further down
		// shows that fitting the twin text turns it back on.
		var scroller = fitText.textTransform.gameObject.AddComponent<SliderClicker1>();
		scroller.enabled = false;
		(scroller.objekat_koji_se_pomera, scroller.parent_od_dugmica, scroller.pozadina_za_kliktanje) = (fitText.textTransform, scene.transform, fitText.textTransform);
		scene.SetActive(true);
		Game.Frames();

		float[] xs = icons.iconsRow.Select(t => t.localPosition.x).ToArray();
		// The expected positions are k × 2.8125 / 4.455 for k = -3, -1, 1, 3, which is about
		// -1.894, -0.631, 0.631 and 1.894. The spacing is even, at about 1.263, and centred on
		// zero.
		Assert.Equal(new[] { -3f, -1f, 1f, 3f }.Select(k => k * 2.8125f / 4.455f), xs, (a, b) => System.Math.Abs(a - b) < 1e-4);
		Assert.Equal(1.5f, icons.iconsRow[2].localPosition.y);
		// The pins are expected at x = ±2.3125, which is 2.8125 minus the 0.5 offSet, with the
		// same y of 4.5 and z of -2 on both sides.
		Assert.Equal(new Vector3(-2.3125f, 4.5f, -2f), left.x.position);
		Assert.Equal(new Vector3(2.3125f, 4.5f, -2f), right.x.position);
		Assert.Equal(("UI", 3), (title.GetComponent<Renderer>().sortingLayerName, title.GetComponent<Renderer>().sortingOrder));
		// Wrapping breaks the sentence into lines that end with a space before each line break,
		// keeping the final word's trailing space too.
		Assert.Equal("THE QUICK \nBROWN FOX \nJUMPS ", fit.textMesh.text);
		// The expected x of -2.5 is minus half of max_size 5, and the expected y of 1 is
		// startPosition.
		Assert.Equal(new Vector3(-2.5f, 1f, 0f), fit.textTransform.localPosition);
		Assert.Equal("THE QUICK \nBROWN FOX \nJUMPS ", fitText.textMesh.text);
		Assert.NotNull(fitText.textTransform.GetComponent<BoxCollider>());
		Assert.True(scroller.enabled);

		// Toggling the object off and on must leave text that is already wrapped unchanged for
		// both the fit component and the twin without a box collider.
		foreach (GameObject refitted in new[] { fit.gameObject, plainTwin.gameObject })
		{
			refitted.SetActive(false);
			refitted.SetActive(true);
		}
		Assert.Equal("THE QUICK \nBROWN FOX \nJUMPS ", fit.textMesh.text);
		Assert.Equal("THE QUICK \nBROWN FOX \nJUMPS ", plainTwin.textMesh.text);
		// The twin built with addBoxCollider gets new text, and that text survives a re-enable
		// without being rewrapped.
		fitText.textMesh.text = "LEFT AS IT IS";
		fitText.gameObject.SetActive(false);
		fitText.gameObject.SetActive(true);
		Assert.Equal("LEFT AS IT IS", fitText.textMesh.text);
	}

	[Fact]
	public void PressedButtonsShrinkOrChangeColourAndComeBackOnRelease()
	{
		Game.Begin();
		GameObject scene = Game.Make("Scene", null, false);
		var click = scene.AddComponent<ButtonClick>();
		click.colliderBut = Game.Button("shrinking", scene.transform, -2f, 2f);
		// Child 0 of the collider object is the visual that shrinks to 0.9 while pressed and
		// returns to scale one on release.
		click.button = click.colliderBut.GetChild(0);
		var colours = scene.AddComponent<ButtonClickColor>();
		(colours.lightColorDefault, colours.lightColorPressed) = (Color.white, new Color(0.8f, 0.8f, 0.8f));
		(colours.darkColorDefault, colours.darkColorPressed) = (new Color(0.2f, 0.2f, 0.2f), new Color(0f, 0f, 0f));
		ButtonClickColor.Buttons Coloured(string name, float x, bool light)
		{
			Transform button = Game.Button(name, scene.transform, x, 0f);
			return new ButtonClickColor.Buttons
			{
				buttonTransform = button, lightOrDarkColor = light,
				leftPart = Game.Make("left", button).AddComponent<SpriteRenderer>(),
				rightPart = Game.Make("right", button).AddComponent<SpriteRenderer>(),
			};
		}
		colours.buttons.Add(Coloured("light", 0f, true));
		colours.buttons.Add(Coloured("dark", 1f, false));
		var text = scene.AddComponent<ChangeColorOnClickScript>();
		text.col = Game.Button("link", scene.transform, 2f, -2f);
		text.txt = text.col.GetChild(0).GetComponent<TextMesh>();
		GameObject hand = Game.Make("hand", scene.transform);
		hand.AddComponent<HandFlashingScript>();
		scene.SetActive(true);
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f), colours.buttons[1].leftPart.color);

		// Each press or release is made at the target's screen position and followed by one frame,
		// so the components can react before the next assertion.
		void Press(Transform target) { Input.Press(Camera.main.WorldToScreenPoint(target.position)); Game.Frames(); }
		void Release(Transform target) { Input.Release(Camera.main.WorldToScreenPoint(target.position)); Game.Frames(); }
		Press(click.colliderBut);
		Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), click.button.localScale);
		Release(click.colliderBut);
		Assert.Equal(Vector3.one, click.button.localScale);

		// Pressing the dark button blackens its own parts while the light button keeps white, so
		// only the button under the pointer changes colour.
		Press(colours.buttons[1].buttonTransform);
		Assert.Equal(new Color(0f, 0f, 0f), colours.buttons[1].rightPart.color);
		Assert.Equal(Color.white, colours.buttons[0].leftPart.color);
		Release(colours.buttons[1].buttonTransform);
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f), colours.buttons[1].rightPart.color);
		Press(colours.buttons[0].buttonTransform);
		Assert.Equal(new Color(0.8f, 0.8f, 0.8f), colours.buttons[0].leftPart.color);
		Release(colours.buttons[0].buttonTransform);
		Assert.Equal(Color.white, colours.buttons[0].leftPart.color);

		// The link text turns to (0, 0.8, 1) while held and settles on pure blue after release.
		Press(text.col);
		Assert.Equal(new Color(0f, 0.8f, 1f), text.txt.color);
		Release(text.col);
		Assert.Equal(new Color(0f, 0f, 1f), text.txt.color);

		// Over 120 frames the hand's x scale is expected to pulse between about 0.69 and 1. The
		// last sample lying above the minimum shows the pulse is still moving.
		float[] scales = Enumerable.Range(0, 120).Select(_ => { Game.Frames(); return hand.transform.localScale.x; }).ToArray();
		Assert.InRange(scales.Min(), 0.68f, 0.7f);
		Assert.InRange(scales.Max(), 1f, 1.02f);
		Assert.True(scales[^1] > scales.Min());
	}

	[Fact]
	public void ADraggedListFollowsThePointerAndSettlesOnAStopInsideItsEnds()
	{
		Game.Begin();
		GameObject scene = Game.Make("Scene", null, false);
		var slider = scene.AddComponent<SliderClicker1>();
		slider.granica_ = 2f;
		slider.objekat_koji_se_pomera = Game.Make("list", scene.transform).transform;
		slider.parent_od_dugmica = slider.objekat_koji_se_pomera;
		GameObject background = Game.Make("background", scene.transform);
		background.transform.position = new Vector3(0f, 0f, 1f);
		// The 5 × 9 collider one unit behind the origin is the surface the pointer presses on to
		// start the drag.
		background.AddComponent<BoxCollider>().size = new Vector3(5f, 9f, 1f);
		slider.pozadina_za_kliktanje = background.transform;
		scene.SetActive(true);

		// The pointer is pressed at the origin and moved up 0.1 world units per frame, ten times,
		// to y = 1.
		Input.Press(Camera.main.WorldToScreenPoint(Vector3.zero));
		Game.Frames();
		for (int i = 1; i <= 10; i++)
		{
			Input.Move(Camera.main.WorldToScreenPoint(new Vector3(0f, 0.1f * i, 0f)));
			Game.Frames();
		}
		float dragged = slider.objekat_koji_se_pomera.localPosition.y;
		// While dragging, the list is expected to have moved up by between 0.5 and 1, following
		// the pointer without having to match it exactly.
		Assert.InRange(dragged, 0.5f, 1f);
		Input.Release(Camera.main.WorldToScreenPoint(new Vector3(0f, 1f, 0f)));
		Game.Run(3f);

		float settled = slider.objekat_koji_se_pomera.localPosition.y;
		// After release the list may only move on toward granica_ = 2, never back below where the
		// drag left it.
		Assert.InRange(settled, dragged, 2f);
		// Stops lie at -2 + 0.8·n. For example, a settled y of 1.2 gives (1.2 + 2) / 0.8 = 4, a
		// whole number, so the check passes to three decimals.
		float steps = (settled + 2f) / 0.8f;
		Assert.Equal(System.Math.Round(steps), steps, 3);
	}

	[Fact]
	public void RainDropsFallAtTheIntervalAfterTheDelayAndWhatEntersIsDestroyed()
	{
		Game.Begin();
		GameObject holder = Game.Make("Prefabs", null, false);
		GameObject drop = Game.Make("drop", holder.transform);
		drop.AddComponent<Collider2D>();
		GameObject scene = Game.Make("Scene", null, false);
		var rain = scene.AddComponent<MakeItRainScript>();
		(rain.rainDropPrefab, rain.rainDelay, rain.rainInterval) = (drop, 1f, 0.5f);
		rain.rainHolder = Game.Make("drops", scene.transform).transform;
		// The existing child must be gone by the first check, so the holder is emptied when rain
		// starts.
		Game.Make("old drop", rain.rainHolder);
		scene.SetActive(true);

		// Nothing may fall within the 1 s delay. By 1.6 s there is exactly one clone, and by 2.12
		// s there are two, matching the 0.5 s interval.
		Game.Run(1f);
		Assert.Equal(0, rain.rainHolder.childCount);
		Game.Run(0.6f);
		Assert.Equal(1, rain.rainHolder.childCount);
		Assert.Equal("drop(Clone)", rain.rainHolder.GetChild(0).name);
		Game.Run(0.52f);
		Assert.Equal(2, rain.rainHolder.childCount);

		// The trigger message carries the first drop's collider. One frame is run because the
		// removal only shows in childCount after that frame.
		scene.SendMessage("OnTriggerEnter2D", rain.rainHolder.GetChild(0).GetComponent<Collider2D>());
		Game.Frames();
		Assert.Equal(1, rain.rainHolder.childCount);
	}
}
