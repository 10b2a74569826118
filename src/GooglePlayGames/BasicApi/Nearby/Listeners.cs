/*
 * Callback contracts for nearby endpoint discovery and incoming messages, each message flagged as
 * reliable or not.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
	public interface IDiscoveryListener
	{
		void OnEndpointFound(EndpointDetails discoveredEndpoint);
		void OnEndpointLost(string lostEndpointId);
	}

	public interface IMessageListener
	{
		void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);
		void OnRemoteEndpointDisconnected(string remoteEndpointId);
	}
}
