/*
 * Internal hooks build the platform configuration and token clients; a token client returns email
 * and access token directly but delivers ID tokens by callback.
 */
using System;

namespace GooglePlayGames
{
	internal interface IClientImpl
	{
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();
		TokenClient CreateTokenClient(bool reset);
	}

	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

	internal interface TokenClient
	{
		string GetEmail();
		string GetAccessToken();
		void GetIdToken(string serverClientId, Action<string> idTokenCallback);
		void SetRationale(string rationale);
	}
}
