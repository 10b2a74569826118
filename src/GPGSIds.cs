#if UNITY_ANDROID
using UnityEngine;
using GooglePlayGames;

public static class GPGSIds {

	public const string leaderboard_hangman_leaderboard = "YOUR_LEADERBOARD_ID";

}
#endif
