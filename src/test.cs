/*
 * Holds the hangman leaderboard identifier as a compile-time string constant.
 */
using UnityEngine;

public static class test {
	
	public const string leaderboard_hangman_leaderboard = "YOUR_LEADERBOARD_ID";

}
