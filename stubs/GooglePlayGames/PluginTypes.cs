// Stand-in declarations for the Google Play Games plugin types that the plugin sources in src/ name.
// Not the plugin: bare types with no members.
namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }

	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public class EndpointDetails { }
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
}
