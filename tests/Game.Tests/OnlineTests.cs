/*
 * Runs the online race in a local room: the player loads the online scene with car 8 and artist 3
 * as "Ana", against one rival by default or more through OtherClients. Tests wait in game time
 * with Engine, drive the player through checkpoints with the Play helpers, and send PUNManager's
 * ready steps by RPC. They check start timing, lap and rank texts, the stored wins, leaderboard
 * points and cash, the posted scores, and the reset of the rank list between matches.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The online race through PUNManager and the race classes, in a room on this machine.</summary>
public class OnlineTests
{
	/// <summary>
	/// Path prefix of the multiplayer results panel, read about 2.5 seconds after the player's
	/// finish.
	/// </summary>
	const string Results = "Canvas(Clone)/FinishRaceMultiplayer/RaceMultiplayerComponent/";

	public OnlineTests() { Host.start(); }


	/// <summary>Opens the online race scene as after a match, with this player's choices.</summary>
	static void startOnlineRace()
	{
		PPC.SetInt("Game Mode", 3);
		PPC.SetInt("Selected Car", 8);
		PPC.SetInt("Selected Artist", 3);
		PPC.SetString("PlayerName", "Ana");
		// Loads the online race scene directly, as after a match is found, skipping the lobby.
		Engine.loadScene(RaceScenes.OnlineScene);
		Engine.run(3);
	}

	[Fact]
	public void anOnlineRaceStartsTogetherCountsLapsAndRanksTheFinish()
	{
		// Signing in first lets the scores posted at the end reach the Play Games leaderboards.
		PlayGamesPlatform.Instance.acceptSignIn = true;
		PlayGamesPlatform.Instance.Authenticate(null);
		startOnlineRace();
		GameObject mine = GameObject.Find("Race(Clone)/PlayerCars/Player1");
		Assert.True(mine.GetComponent<PhotonView>().isMine);
		Assert.Equal("Corvette", player().name);
		// The player's car sits two levels below its networked Player1 object, and the default
		// room starts two cars.
		Assert.Same(mine.transform, player().parent.parent);
		Assert.Equal(2, race().getStartCarsCount());
		Assert.NotNull(player().Find("PlayerArtists/snap dogg"));
		// The race starts between 2.8 and 3.1 seconds after the scene has run.
		Engine.runSeconds(2.8f);
		Assert.False(race().getStartRace());
		Engine.runSeconds(0.3f);
		Assert.True(race().getStartRace());
		driveThrough(0);
		Assert.Equal("1", text("Canvas(Clone)/LapBar/Lap"));
		driveToTheFinish();
		Assert.Equal("Ana", CompetitionRank.RankList[1]);
		Engine.runSeconds(2.5f);
		Assert.Equal(("1", "st", "Ana"), (text(Results + "PositionText"), text(Results + "PositionOrderText"), text(Results + "Position1/Name")));
		// A first place gives one win, 5 leaderboard points and 1800 cash, and the points go to
		// the second leaderboard.
		Assert.Equal((1, 5, 1800), (PPC.GetInt("LEADERWINS"), PPC.GetInt("LEADERPOINTS"), PPC.GetInt("Cash")));
		Assert.Equal("+ $ 1,800", text(Results + "Cash/Money"));
		Assert.Equal((1L, 5L), (PlayGamesPlatform.Instance.scores["LEADERBOARD_ID_1"], PlayGamesPlatform.Instance.scores["LEADERBOARD_ID_2"]));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aPlayerWhoLoadsLateStillGetsTheReadyWaitBeforeTheCountdown()
	{
		// With "Slow" joined, the race waits for ConfirmLoad and then for ConfirmReady: five
		// seconds after ConfirmLoad it has still not started, and it starts within 3.1 seconds of
		// ConfirmReady.
		PhotonNetwork.join("Slow");
		startOnlineRace();
		Engine.runSeconds(29f);
		PhotonView manager = Object.FindObjectOfType<PUNManager>().photonView;
		manager.RPC("ConfirmLoad", PhotonTargets.All);
		Engine.runSeconds(5f);
		Assert.False(race().getStartRace());
		manager.RPC("ConfirmReady", PhotonTargets.All);
		Engine.runSeconds(3.1f);
		Assert.True(race().getStartRace());
	}

	[Fact]
	public void theLastOfFourLosesLeaderboardPointsDownToZero()
	{
		// Three opponents make four starting cars.
		OtherClients.opponents = 3;
		PPC.SetInt("LEADERPOINTS", 5);
		startOnlineRace();
		Assert.Equal(4, race().getStartCarsCount());
		Engine.runSeconds(3.1f);
		for (int i = 1; i <= 3; i++) {
			PositionDataSync sync = PhotonNetwork.instantiateFor(PhotonNetwork.playerList[i], "PositionDataSync", Vector3.zero, Quaternion.identity).GetComponent<PositionDataSync>();
			sync.PlayerName = "Rival " + i;
			// Each rival's position is set before the player finishes, so the player ends fourth.
			sync.SetPlayerPosition();
		}
		driveToTheFinish();
		Engine.runSeconds(2.5f);
		Assert.Equal(("4", "th"), (text(Results + "PositionText"), text(Results + "PositionOrderText")));
		Assert.Equal(new[] { "Rival 1", "Rival 2", "Rival 3", "Ana" }, Enumerable.Range(1, 4).Select(i => text(Results + "Position" + i + "/Name")));
		// Fourth place takes the 5 points down to 0 rather than below, and pays 1200 instead of
		// 1800.
		Assert.Equal((0, 0, 1200), (PPC.GetInt("LEADERWINS"), PPC.GetInt("LEADERPOINTS"), PPC.GetInt("Cash")));
	}

	[Fact]
	public void aSecondMatchIsANewRoomWhoseRankListStartsEmpty()
	{
		startOnlineRace();
		Engine.runSeconds(3.1f);
		driveToTheFinish();
		Engine.runSeconds(2.5f);
		Engine.loadScene("SceneHomeNew");
		Engine.step();
		click("Controll/Home(Clone)/CanvasHome/Multiplayer");
		Host.controll().selectArtist();
		Host.controll().selectCar();
		Host.controll().selectSkill();
		Engine.step();
		click("Controll/Multiplayer(Clone)/CanvasMultiplayer/FindMatch");
		Engine.run(3);
		// The new room holds Ana and Rival 1 only.
		Assert.Equal(new[] { "Ana", "Rival 1" }, PhotonNetwork.playerList.Select(p => p.NickName));
		Engine.runSeconds(3.1f);
		Assert.True(race().getStartRace());
		driveToTheFinish();
		Engine.runSeconds(2.5f);
		// The first match's ranks are gone: Ana is first, the second name is still empty, and wins
		// and points add up to 2 and 10.
		Assert.Equal(("1", "st", "Ana", ""), (text(Results + "PositionText"), text(Results + "PositionOrderText"), text(Results + "Position1/Name"), text(Results + "Position2/Name")));
		Assert.Equal((2, 10), (PPC.GetInt("LEADERWINS"), PPC.GetInt("LEADERPOINTS")));
		// Waits up to 240 seconds of game time for the rival to finish, after which it fills the
		// second row.
		runUntil(() => CompetitionRank.RankList.ContainsValue("Rival 1"), 240);
		Assert.Equal(("Ana", "Rival 1"), (text(Results + "Position1/Name"), text(Results + "Position2/Name")));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theOtherPlayerFinishingFirstLeavesThePlayerSecond()
	{
		PPC.SetInt("LEADERPOINTS", 3);
		startOnlineRace();
		// Here the rival finishes before the player, taking rank 1.
		runUntil(() => CompetitionRank.RankList.ContainsValue("Rival 1"), 240);
		Assert.Equal("Rival 1", CompetitionRank.RankList[1]);
		int cash = PPC.GetInt("Cash");
		driveToTheFinish();
		Engine.runSeconds(2.5f);
		Assert.Equal(("2", "nd"), (text(Results + "PositionText"), text(Results + "PositionOrderText")));
		Assert.Equal(new[] { "Rival 1", "Ana" }, new[] { 1, 2 }.Select(i => text(Results + "Position" + i + "/Name")));
		// Second place takes the 3 points down to 0 and pays what CalculateReward gives for place
		// 2 with the player's car.
		Assert.Equal((0, 0, cash + CalculateReward.RaceMultiplayer(2, player())), (PPC.GetInt("LEADERWINS"), PPC.GetInt("LEADERPOINTS"), PPC.GetInt("Cash")));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theNetworkBarrierRemovesItselfOnTheServer()
	{
		startOnlineRace();
		// The barrier is still there at 9.8 seconds and gone by 10.1.
		Engine.runSeconds(9.8f);
		Assert.NotNull(GameObject.Find("NetworkBarrier"));
		Engine.runSeconds(0.3f);
		Assert.Null(GameObject.Find("NetworkBarrier"));
	}
}
