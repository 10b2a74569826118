// Stand-in for the PlayerPrefsX helper that stores int arrays in the preferences. Not the original
// helper: an array is kept through PlayerPrefs as one string of comma-separated numbers.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	public static int[] GetIntArray(string key) => GetIntArray(key, 0, 0);

	/// <summary>An unknown key gives defaultSize copies of defaultValue.</summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			int[] values = new int[defaultSize];
			Array.Fill(values, defaultValue);
			return values;
		}
		string stored = PlayerPrefs.GetString(key);
		return stored.Length == 0 ? new int[0] : Array.ConvertAll(stored.Split(','), int.Parse);
	}

	public static void SetIntArray(string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", values));
	}
}
