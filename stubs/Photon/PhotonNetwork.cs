// Stand-in for Photon PUN (classic API): one local client in a room on this machine, which is the
// master client. PhotonNetwork.Instantiate instantiates the Resources prefab as this client's own;
// photonView.RPC runs the view's [PunRPC] methods at once; PhotonNetwork.time follows engine time.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

[AttributeUsage(AttributeTargets.Method)]
public sealed class PunRPC : Attribute { }

/// <summary>A player in the room.</summary>
public class PhotonPlayer
{
	public int ID { get; internal set; }
	public string NickName { get; set; }
	public bool IsLocal { get { return ID == PhotonNetwork.player.ID; } }
}

/// <summary>Identifies a networked object and whose it is.</summary>
public class PhotonView : MonoBehaviour
{
	public int ownerId;
	public int viewID;
	public bool isMine { get { return ownerId == PhotonNetwork.player.ID; } }

	/// <summary>Runs the [PunRPC] method on every script of this object, as each client in the room would.</summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		foreach (MonoBehaviour script in GetComponents<MonoBehaviour>()) {
			MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.IsDefined(typeof(PunRPC)));
			if (method != null)
				method.Invoke(script, parameters);
		}
	}
}

public static class PhotonNetwork
{
	static int nextViewId = 1000;
	public static PhotonPlayer player = new PhotonPlayer { ID = 1, NickName = "Player" };
	public static PhotonPlayer[] playerList { get { return new[] { player }; } }
	public static bool isMasterClient { get { return true; } }
	public static string playerName { get { return player.NickName; } set { player.NickName = value; } }
	public static double time { get { return Time.time; } }

	/// <summary>Instantiates the Resources prefab as this client's own networked object.</summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
	{
		GameObject obj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefabName), position, rotation);
		foreach (PhotonView view in obj.GetComponentsInChildren<PhotonView>(true)) {
			view.ownerId = player.ID;
			view.viewID = nextViewId++;
		}
		return obj;
	}
}

namespace Photon
{
	/// <summary>A script that reaches its object's PhotonView.</summary>
	public class PunBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

namespace ExitGames.Client.Photon
{
	public class Hashtable : System.Collections.Generic.Dictionary<object, object> { }
}
