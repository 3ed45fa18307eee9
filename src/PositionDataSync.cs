using UnityEngine;

/// <summary>
/// Shares a player's finishing place with every client: SetPlayerPosition adds the player's name
/// to CompetitionRank.RankList, whose count is the number of players already finished, and
/// rewrites the names of the results panel once it has been shown.
/// </summary>
public class PositionDataSync : Photon.PunBehaviour {

	public string PlayerName;

	public void SetPlayerPosition(){
		photonView.RPC ("AddPlayerPosition", PhotonTargets.AllBuffered, PlayerName);
	}

	[PunRPC]
	void AddPlayerPosition(string playerName){
		CompetitionRank.RankList [CompetitionRank.RankList.Count + 1] = playerName;
		if (RaceQualificationMultiplayerScript.Instance != null)
			RaceQualificationMultiplayerScript.Instance.SetSingleCarPosition ();
	}
}
