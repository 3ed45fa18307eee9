// Stand-in for UNet's NetworkBehaviour: isServer is true while this machine hosts the match.
namespace UnityEngine.Networking
{
	public static class NetworkServer
	{
		/// <summary>Whether this machine is the match's server; the host sets it for the online race.</summary>
		public static bool active;
	}

	public class NetworkBehaviour : MonoBehaviour
	{
		public bool isServer { get { return NetworkServer.active; } }
	}
}
