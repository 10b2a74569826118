/*
 * Plays, stops, pauses, mutes and fades entries of an AudioSource array assigned in the inspector,
 * which callers address by index. Delayed playback runs through a coroutine, and fade-out is a
 * flag that Update consumes on slot 26.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlaySounds : MonoBehaviour
{

	public AudioSource[] sfxSounds;
	public bool fadeout;

	public void PustiZvuk(int number)
	{
		// Null slots are skipped, but an index outside the array throws.
		if (sfxSounds[number] != null)
		{
			// Stopping first restarts a sound that is already playing.
			if (sfxSounds[number].isPlaying)
			{
				sfxSounds[number].Stop();
			}
			sfxSounds[number].Play();
		}
	}

	public void PustiZvukSaKasnjenjem(int number, float kasnjenje)
	{
		StartCoroutine(Zakasni(number, kasnjenje));
	}

	IEnumerator Zakasni(int number, float vreme)
	{
		yield return new WaitForSeconds(vreme);
		PustiZvuk(number);
	}

	public void ZustaviZvuk(int number)
	{
		if (sfxSounds[number] != null)
		{
			if (sfxSounds[number].isPlaying)
			{
				sfxSounds[number].Stop();
			}
		}
	}

	public void ZustaviZvukFadeOut(int number)
	{
		if (sfxSounds[number] != null)
		{
			if (sfxSounds[number].isPlaying)
			{
				fadeout = true;
			}

		}
	}

	public void PauzirajZvuk(int number)
	{
		if (sfxSounds[number] != null)
		{
			if (sfxSounds[number].isPlaying)
			{
				sfxSounds[number].Pause();
			}
		}
	}

	public void VolumeUp()
	{
		// There is no null check here, so every slot must be assigned.
		for (int i = 0; i < sfxSounds.Length; i++)
		{
			sfxSounds[i].mute = false;
		}
	}

	public void VolumeDown()
	{
		for (int i = 0; i < sfxSounds.Length; i++)
		{
			sfxSounds[i].mute = true;

		}
	}
	private void Update()
	{
		if (fadeout)
		{
			// Volume drops 0.04 per frame, so from 1.0 it falls below 0.02 after 25 frames and the
			// flag clears.
			sfxSounds[26].volume -= 0.04f;
			if (sfxSounds[26].volume < 0.02f)
			{
				fadeout = false;
			}
		}
	}

}
