/*
 * Finishes races and checks rewards, saved progress and the result screens that follow.
 * driveToTheFinish moves a car through the rest of the race, and the result panels appear on
 * timers, so the checks wait with runSeconds first. Single races save stars, records, rentals and
 * cash. Grand prix races add standings points, which Retry restores after a rewarded video, and
 * the last race pays the final total. Advertisement.makeReady stands ready the video ad; without
 * it the AdFailedAlert shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>Race results and rewards, the result screens, video ads, the home screen and the cash roulette.</summary>
public class ResultTests
{
	const string Finish = "Canvas(Clone)/FinishRace/";
	const string GP = "Canvas(Clone)/FinishRaceGP/";

	public ResultTests() { Host.start(); }


	/// <summary>A single race in New York, read through its narrative.</summary>
	static void startSingleRace(int difficult)
	{
		startRace(1, difficult);
		for (int i = 0; i < 3; i++)
			click("Canvas(Clone)/Narrative");
	}

	[Fact]
	public void aWonSingleRacePaysRaisesTheStarAndSetsTheRecord()
	{
		// Starting cash is 1000, and rented car 8 and artist 3 have two uses left; the race uses
		// one of each.
		PPC.SetInt("Cash", 1000);
		PPC.SetRentedCar(8, 2);
		PPC.SetRentedArtist(3, 2);
		startSingleRace(2);
		Engine.runSeconds(3f);
		// The finish text comes first, and the result panel follows about two seconds later.
		driveToTheFinish();
		Assert.True(shown("Canvas(Clone)/FinishText"));
		Assert.False(shown("Canvas(Clone)/FinishRace"));
		Engine.runSeconds(2.1f);
		Assert.Equal(("1", "st"), (text(Finish + "PositionComponent/PositionText"), text(Finish + "PositionComponent/PositionOrderText")));
		// Winning at difficulty 2 shows stars 2 and 3 and saves 2 stars. The cash goes from 1000
		// to 3400 after a reward of 2400, and the race time becomes the record.
		Assert.Equal((false, true, true), (shown(Finish + "PositionComponent/Star1"), shown(Finish + "PositionComponent/Star2"), shown(Finish + "PositionComponent/Star3")));
		Assert.Equal("+ $ 2,400", text(Finish + "CashComponent/CashText"));
		Assert.Equal(3400, PPC.GetInt("Cash"));
		Assert.Equal(2, PPC.GetStars("NewYork", 1));
		float time = race().getCompetitiveTime();
		Assert.Equal(time, PPC.GetRecord("NewYork", 1));
		// The time label starts with 00:, then the race's whole seconds and a colon.
		Assert.Equal(string.Format("00:{0:00}:", (int)time), text(Finish + "TimeComponent/TimeText").Substring(0, 6));
		Assert.True(shown(Finish + "TimeComponent/NewRecord"));
		Assert.Equal((1, 1), (PPC.GetRentedCar(8), PPC.GetRentedArtist(3)));
		click("Canvas(Clone)/FinishRace");
		// After a win, Next race loads the following track, Central Park.
		click(Finish + "NarrativeFinishWin/NextRace");
		Engine.run(2);
		Assert.Equal(RacesConstantsScript.SCENECENTRALPARK, Engine.activeScene);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aLostSingleRaceCountsTheLossAndKeepsStarAndRecord()
	{
		PPC.SetStars("NewYork", 1, 3);
		PPC.SetRecord("NewYork", 1, 1f);
		startSingleRace(1);
		Transform rival = race().getCars()[1];
		// The rival finishes and passes one more checkpoint before the player finishes, so the
		// player comes 2nd.
		driveToTheFinish(rival);
		driveThrough(1, rival);
		driveToTheFinish();
		Engine.runSeconds(2.1f);
		Assert.Equal(("2", "nd"), (text(Finish + "PositionComponent/PositionText"), text(Finish + "PositionComponent/PositionOrderText")));
		// A loss adds one to the count and keeps the 3 stars and the faster 1 s record.
		Assert.Equal(1, PPC.GetInt("Number Loses"));
		Assert.Equal(3, PPC.GetStars("NewYork", 1));
		Assert.Equal(1f, PPC.GetRecord("NewYork", 1));
		Assert.False(shown(Finish + "TimeComponent/NewRecord"));
		Assert.Equal(1700, PPC.GetInt("Cash"));
		click("Canvas(Clone)/FinishRace");
		click(Finish + "NarrativeFinishLose/Map");
		Engine.step();
		Assert.Equal(new[] { "SinglePlayerNewYork(Clone)" }, screens());
	}

	[Fact]
	public void aGrandPrixRaceScoresStandingsAndRetryTakesThemBack()
	{
		startRace(2, 2);
		driveToTheFinish();
		// First place scores 4 points, and the rivals get 1, 2 and 3 in some order.
		Assert.Equal(4, PPC.GetGPPoints("1"));
		Assert.Equal(new[] { 1, 2, 3 }, new[] { "2", "3", "4" }.Select(PPC.GetGPPoints).OrderBy(p => p));
		Assert.Equal(1, PPC.GetInt("Number Victories"));
		Engine.runSeconds(2.6f);
		Assert.Equal(("1", "st"), (text(GP + "RaceQualification/PositionText"), text(GP + "RaceQualification/PositionOrderText")));
		Engine.runSeconds(4.5f);
		click(GP + "RaceQualification/Click");
		Engine.runSeconds(5f);
		Assert.Equal("4 pts", text(GP + "GPQualification/Position1/Points"));
		Assert.Equal("GP NEW YORK QUALIFICATION", text(GP + "GPQualification/Title"));
		// Retry without a ready ad shows the alert; the points already read 0 here, as they did
		// before the race. With an ad ready, Retry reloads the scene and resets the race time.
		click(GP + "GPQualification/Retry");
		Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(0, PPC.GetGPPoints(i.ToString())));
		Assert.NotNull(GameObject.Find("Canvas(Clone)/AdFailedAlert(Clone)"));
		click("Canvas(Clone)/AdFailedAlert(Clone)/Background");
		Assert.Null(GameObject.Find("Canvas(Clone)/AdFailedAlert(Clone)"));
		Advertisement.makeReady("rewardedVideo", ShowResult.Finished);
		click(GP + "GPQualification/Retry");
		Engine.run(2);
		Assert.Equal(RacesConstantsScript.SCENEBUILDING, Engine.activeScene);
		Assert.Equal(0f, race().getCompetitiveTime());
	}

	static string[] standingNames(string panel) { return Enumerable.Range(1, 4).Select(i => text(GP + panel + "/Position" + i + "/Name")).ToArray(); }

	[Fact]
	public void grandPrixStandingsNameEachCarsPerformerThroughTheGrandPrix()
	{
		startRace(2, 2);
		driveToTheFinish();
		Engine.runSeconds(7.1f);
		// The standings show four distinct performer names, with the player's first; after the
		// next race the same set appears, so each name stays with its car.
		string[] names = standingNames("RaceQualification");
		Assert.Equal(4, names.Where(n => !string.IsNullOrEmpty(n)).Distinct().Count());
		Assert.Equal("Tee Grizzley", names[0]);
		click(GP + "RaceQualification/Click");
		Engine.runSeconds(5f);
		click(GP + "GPQualification/NextRace");
		Engine.run(4);
		Assert.Equal(RacesConstantsScript.SCENECENTRALPARK, Engine.activeScene);
		driveToTheFinish();
		Engine.runSeconds(7.1f);
		Assert.Equal(names.OrderBy(n => n), standingNames("RaceQualification").OrderBy(n => n));
	}

	[Fact]
	public void retryGivesEachCarBackItsOwnPointsAfterTheRivalsChangedPlaces()
	{
		// Rival k passes 4 − k checkpoints before the player finishes. That makes rival 1 2nd
		// (+3), rival 2 3rd (+2) and rival 3 4th (+1), so the points 20, 9, 7, 14 become 24, 12,
		// 9, 15.
		int[] before = { 20, 9, 7, 14 };
		for (int i = 0; i < 4; i++)
			PPC.SetGPPoints((i + 1).ToString(), before[i]);
		startRace(2, 2);
		Transform[] cars = race().getCars();
		for (int rival = 1; rival <= 3; rival++)
			for (int i = 0; i <= 3 - rival; i++)
				driveThrough(i, cars[rival]);
		driveToTheFinish();
		Assert.Equal(new[] { 24, 12, 9, 15 }, new[] { "1", "2", "3", "4" }.Select(PPC.GetGPPoints));
		// Rival 3 then moves further on while the standings show, yet Retry still restores each
		// car's own earlier points rather than points by place.
		for (int i = 1; i <= 6; i++)
			driveThrough(i, cars[3]);
		Engine.runSeconds(7.1f);
		click(GP + "RaceQualification/Click");
		Engine.runSeconds(5f);
		Advertisement.makeReady("rewardedVideo", ShowResult.Finished);
		click(GP + "GPQualification/Retry");
		Assert.Equal(before, new[] { "1", "2", "3", "4" }.Select(PPC.GetGPPoints));
	}

	[Fact]
	public void theLastGrandPrixRacePaysTheFinalStanding()
	{
		// The last race is Central Park reversed at difficulty 3, with the player already leading
		// 20 to 18; winning it gives the city its third star.
		PPC.SetString("Selected City", "NewYork");
		PPC.SetGPPoints("1", 20);
		PPC.SetGPPoints("2", 18);
		PPC.SetGPPoints("3", 10);
		PPC.SetGPPoints("4", 5);
		PPC.SetInt("Coins", 3);
		startRace(2, 3, RacesConstantsScript.SCENECENTRALPARKREV);
		driveToTheFinish();
		Assert.Equal(3, PPC.GetInt("NewYorkStar"));
		// 6 × (1000 + 900 + 800) + 3 × 80 = 16,200 + 240 = 16,440, the figure shown on the end
		// screen.
		Assert.Equal(6 * (1000 + 900 + 800) + 3 * 80, PPC.GetInt("Cash"));
		Engine.runSeconds(7.1f);
		click(GP + "RaceQualification/Click");
		Engine.runSeconds(5f);
		click(GP + "GPQualification/NextRace");
		Engine.runSeconds(5f);
		Assert.Equal("+ $ 16,440", text(GP + "EndResults/Cash/Money"));
		click(GP + "EndResults/Click");
		Engine.step();
		Assert.Equal(new[] { "Home(Clone)" }, screens());
	}

	[Fact]
	public void theMultiplyAdDoublesTheCashOnceAndAMissingAdShowsTheAlert()
	{
		startSingleRace(2);
		driveToTheFinish();
		Engine.runSeconds(2.1f);
		// With no ad, the alert shows and the cash stays the same, and a skipped ad changes
		// nothing either. A finished ad doubles 2400 to 4800 once, and the button hides.
		click(Finish + "CashComponent/MultiplyMoney");
		Assert.NotNull(GameObject.Find("Canvas(Clone)/AdFailedAlert(Clone)"));
		click("Canvas(Clone)/AdFailedAlert(Clone)/Cancel");
		Assert.Null(GameObject.Find("Canvas(Clone)/AdFailedAlert(Clone)"));
		Assert.Equal(2400, PPC.GetInt("Cash"));
		Advertisement.makeReady("rewardedVideo", ShowResult.Skipped);
		click(Finish + "CashComponent/MultiplyMoney");
		Assert.Equal(2400, PPC.GetInt("Cash"));
		Advertisement.makeReady("rewardedVideo", ShowResult.Finished);
		click(Finish + "CashComponent/MultiplyMoney");
		Assert.Equal(4800, PPC.GetInt("Cash"));
		Assert.Equal("$ 2,400 + $ 2,400", text(Finish + "CashComponent/CashText"));
		Assert.False(shown(Finish + "CashComponent/MultiplyMoney"));
	}

	[Fact]
	public void theRouletteAfterAnAdPaysAPrizeAndTheHomeShowsIt()
	{
		PPC.SetInt("Cash", 500);
		click("Controll/Home(Clone)/CanvasHome/RouletteButton");
		Assert.False(shown("Controll/Home(Clone)/CanvasHome/Roulette"));
		click("Controll/Home(Clone)/CanvasHome/AdFailedAlert(Clone)/Cancel");
		Advertisement.makeReady("rewardedVideo", ShowResult.Finished);
		click("Controll/Home(Clone)/CanvasHome/RouletteButton");
		const string Roulette = "Controll/Home(Clone)/CanvasHome/Roulette/";
		Assert.Contains(Analytics.events, e => e.Key == "Ad Video by Roulette");
		// Prize labels look like $1,234, so the first character is dropped and the commas removed
		// before parsing. There are eight prizes, each from 1000 to 1999.
		int[] prizes = GameObject.Find(Roulette + "Spinner/Cashes").GetComponentsInChildren<Text>().Select(t => int.Parse(t.text.Substring(1).Replace(",", ""))).ToArray();
		Assert.Equal(8, prizes.Length);
		Assert.All(prizes, p => Assert.InRange(p, 1000, 1999));
		click(Roulette + "CashBonusButton");
		Engine.runSeconds(4.1f);
		// After the spin of about 4 s, the cash gained must equal one of the labels.
		int prize = PPC.GetInt("Cash") - 500;
		Assert.Contains(prize, prizes);
		Assert.Equal("$" + prize.ToString("N0"), text(Roulette + "ResultBox/CashText"));
		click(Roulette + "Background");
		Assert.False(shown("Controll/Home(Clone)/CanvasHome/Roulette"));
		Assert.Equal("$" + (500 + prize).ToString("N0"), text("Controll/Home(Clone)/CanvasHome/Cash"));
		// The new cash is also written into the SAVE JSON.
		Assert.Contains("\"cash\":" + (500 + prize), PPC.GetString("SAVE"));
		Advertisement.makeReady("rewardedVideo", ShowResult.Finished);
		click("Controll/Home(Clone)/CanvasHome/RouletteButton");
		// Opening the roulette again leaves a single trigger on Background, so the close handler
		// is not registered twice.
		Assert.Single(GameObject.Find(Roulette + "Background").GetComponent<EventTrigger>().triggers);
	}

	[Fact]
	public void rewardsFollowPlaceDifficultyCoinsAndMode()
	{
		startRace(2, 2);
		// Placing the player on Coin2 collects one coin for the race's count.
		player().position = GameObject.Find("Cenario/Coin2").transform.position;
		Engine.step();
		Assert.Equal(1, race().getCoins());
		// The reward sums read the stored Coins value: 4 coins give the 320 (4 × 80) in the grand
		// prix sums, although the race counted only 1.
		PPC.SetInt("Coins", 4);
		Transform car = player();
		// Campaign pay drops from 2480 in 1st place to 2080 in 2nd, and stays at 1880 for 3rd and
		// 4th.
		Assert.Equal(new[] { 2480, 2080, 1880, 1880 }, new[] { 1, 2, 3, 4 }.Select(p => CalculateReward.RaceCampaign(p, car)));
		// 2nd place in a grand prix at difficulty 2 pays 6 × (1000 + 600 + 400) + 320. A grand
		// prix loss keeps only 6 × 1000 + 320, and 4th place in multiplayer pays 1000 + 200 + 80.
		Assert.Equal(6 * (1000 + 600 + 400) + 320, CalculateReward.RaceGrandPrix(2, car));
		Assert.Equal(6 * 1000 + 320, CalculateReward.RaceGrandPrixLose(car));
		Assert.Equal(1000 + 200 + 80, CalculateReward.RaceMultiplayer(4, car));
	}
}
