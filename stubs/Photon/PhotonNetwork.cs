// Stand-in for Photon PUN (classic API): a room on this machine whose client here is the master;
// other players join only when a test's own call adds them, and what their clients instantiate
// is made here with their ownership. PhotonNetwork.Instantiate instantiates the Resources prefab as this client's own;
// photonView.RPC runs the view's [PunRPC] methods at once; PhotonNetwork.time follows engine time.
using System;
using System.Collections.Generic;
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
	static List<PhotonPlayer> others = new List<PhotonPlayer>();
	public static PhotonPlayer player = new PhotonPlayer { ID = 1, NickName = "Player" };
	public static PhotonPlayer[] playerList { get { return new[] { player }.Concat(others).ToArray(); } }

	/// <summary>Another player joins the room, as a test's own call says.</summary>
	public static PhotonPlayer join(string nickName)
	{
		var other = new PhotonPlayer { ID = player.ID + others.Count + 1, NickName = nickName };
		others.Add(other);
		return other;
	}

	/// <summary>An empty room with only this client.</summary>
	public static void reset() { others.Clear(); player.NickName = "Player"; }

	/// <summary>What another player's client instantiates, as this client sees it: owned by that player.</summary>
	public static GameObject instantiateFor(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
	{
		GameObject obj = Instantiate(prefabName, position, rotation, 0);
		foreach (PhotonView view in obj.GetComponentsInChildren<PhotonView>(true))
			view.ownerId = owner.ID;
		return obj;
	}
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
