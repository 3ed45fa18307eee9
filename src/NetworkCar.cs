using UnityEngine;

/// <summary>
/// The networked part of an online car, on the car's grandparent: its PhotonView tells whose car
/// it is, and SetPlayerName hands the owner's name to the car's CarRace.
/// </summary>
public class NetworkCar : Photon.PunBehaviour {

	public void SetPlayerName(){
		string playerName = string.Empty;
		foreach (PhotonPlayer player in PhotonNetwork.playerList) {
			if (player.ID == photonView.ownerId) {
				playerName = player.NickName;
			}
		}
		foreach (CarRace carRace in GetComponentsInChildren<CarRace> (true)) {
			carRace.PlayerName = playerName;
		}
	}
}
