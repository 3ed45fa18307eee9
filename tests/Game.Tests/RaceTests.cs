/*
 * Plays whole races through the Play helpers. race() is the RaceScriptNew, player() is the
 * player's car, and getCars() puts the player first, so Skip(1) gives the rivals. Cars move by
 * driveThrough across numbered checkpoints, or by keys, pointer events and the autopilot, and time
 * passes only through Engine runs. The checks cover the narrative hold, steering, lap counting,
 * rival pacing, positions, resets after a skipped checkpoint or a limit, pause, the camera, and
 * which models count as the player's.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;
using static Play;

/// <summary>The race: start, drive, rivals, laps and positions, through RaceScriptNew and the cars as the host joins them.</summary>
public class RaceTests
{
	public RaceTests() { Host.start(); }

	/// <summary>
	/// Reads a text under the race HUD canvas.
	/// </summary>
	static string hud(string path) { return text("Canvas(Clone)/" + path); }

	[Fact]
	public void raceRunsFromTheNarrativeToTheEndOfTheLastLap()
	{
		startRace(1, 2);
		Assert.Equal(RacesConstantsScript.SCENEBUILDING, Engine.activeScene);
		Assert.Equal("Hey, look. New York! Look how far you've gone.", hud("Narrative/Balloon/NarrativeText"));
		Engine.runSeconds(1f);
		// While the narrative is up, the race stays held and the car stays still; three taps
		// dismiss it and start the race.
		Assert.False(race().getStartRace());
		Assert.Equal(0f, player().GetComponent<CarController>().getSpeed());
		for (int i = 0; i < 3; i++)
			Play.click("Canvas(Clone)/Narrative");
		Assert.Null(GameObject.Find("Canvas(Clone)/Narrative"));
		Assert.True(race().getStartRace());

		Assert.Equal("Corvette", player().name);
		// Only the selected model is active under PlayerCars, and the chosen artist appears under
		// it one frame later.
		Assert.Null(GameObject.Find("Race(Clone)/PlayerCars/Hummer"));
		Engine.step();
		Assert.Equal(new[] { "tee_grizzley" }, player().Find("PlayerArtists").Cast<Transform>().Select(t => t.name));
		Engine.runSeconds(2f);
		// After 2 s the car is above 30, although the test gives no throttle input.
		Assert.True(player().GetComponent<CarController>().getSpeed() > 30);
		float heading = player().eulerAngles.y;
		Input.hold(KeyCode.D);
		Engine.runSeconds(0.5f);
		Input.release(KeyCode.D);
		Engine.step();
		// Holding D for 0.5 s turns the car right by 5 to 40 degrees; the left button's pointer
		// down and up turn it left by the same range.
		Assert.InRange(Mathf.DeltaAngle(heading, player().eulerAngles.y), 5f, 40f);
		heading = player().eulerAngles.y;
		Engine.pointer(GameObject.Find("Canvas(Clone)/LeftButton"), EventTriggerType.PointerDown);
		Engine.runSeconds(0.5f);
		Engine.pointer(GameObject.Find("Canvas(Clone)/LeftButton"), EventTriggerType.PointerUp);
		Assert.InRange(Mathf.DeltaAngle(heading, player().eulerAngles.y), -40f, -5f);
		Input.hold(KeyCode.A);
		Engine.runSeconds(0.2f);
		// The heading is taken after A has been held, so only the turn right after the switch from
		// A to D is measured.
		heading = player().eulerAngles.y;
		Input.release(KeyCode.A);
		Input.hold(KeyCode.D);
		Engine.runSeconds(0.5f);
		Input.release(KeyCode.D);
		Engine.step();
		Assert.InRange(Mathf.DeltaAngle(heading, player().eulerAngles.y), 5f, 40f);

		Assert.Equal("3", hud("LapBar/LapTotal"));
		// Crossing checkpoint 0 counts the lap shown on the HUD, and the other checkpoints
		// complete it. After three laps the last-lap banner is up and the player is ahead of every
		// rival.
		for (int lap = 1; lap <= 3; lap++) {
			driveThrough(0);
			Assert.Equal(lap.ToString(), hud("LapBar/Lap"));
			for (int i = 1; i < RaceScenes.Checkpoints; i++)
				driveThrough(i);
		}
		Assert.NotNull(GameObject.Find("Canvas(Clone)/LastLapText"));
		Assert.Equal(1, race().getCarPosition(player()));
		Assert.True(race().getCars().Skip(1).All(rival => race().getCarPosition(rival) > 1));
		// The final crossing of 0 ends the race: the lap stays at 3, the race state turns true,
		// the car comes to rest within 6 s and the competitive time stops.
		driveThrough(0);
		Assert.Equal("3", hud("LapBar/Lap"));
		Assert.True(player().GetComponent<CarRace>().getRaceState());
		float raceTime = race().getCompetitiveTime();
		Engine.runSeconds(6f);
		Assert.Equal(0f, player().GetComponent<CarController>().getSpeed());
		Assert.Equal(raceTime, race().getCompetitiveTime());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void rivalsLapTheTrackAndSlowDownFarAheadOnEasy()
	{
		// In mode 2 at difficulty 1, after 40 s each rival's currentWaypoint, read at the rival's
		// own index in getCars(), is at least 4, and at least one rival far ahead is capped at 30.
		startRace(2, 1);
		Engine.runSeconds(40f);
		Transform[] rivals = race().getCars().Skip(1).ToArray();
		foreach (Transform rival in rivals)
			Assert.True(rival.GetComponent<CarRace>().currentWaypoint[System.Array.IndexOf(race().getCars(), rival)] >= 4, rival.name + " has not gone round");
		Assert.Contains(rivals, rival => Mathf.Approximately(rival.GetComponent<CarController>().MaxSpeed, 30f));
		Assert.Equal(4, race().getCarPosition(player()));
		// Two laps put the player first, after which every rival runs at 105.
		for (int lap = 0; lap < 2; lap++)
			for (int i = 0; i < RaceScenes.Checkpoints; i++)
				driveThrough(i);
		Engine.step();
		Assert.Equal(1, race().getCarPosition(player()));
		Assert.All(rivals, rival => Assert.Equal(105f, rival.GetComponent<CarController>().MaxSpeed, 2));
	}

	[Fact]
	public void aCarHitByRivalsMissilesComesBackOntoTheTrackAndFinishesItsLaps()
	{
		startRace(2, 2);
		// The player's autopilot, which drives the car after the finish, drives it from the start.
		player().GetComponent<CarAIControl>().SetTarget(player().Find("Tracker/WaypointTargetObject"));
		player().GetComponent<CarAIControl>().enabled = true;
		// Counts the seconds in which the skill effect is active on the player, for up to 120 s or
		// until the race ends.
		int stunned = 0;
		for (int second = 0; second < 120 && !player().GetComponent<CarRace>().getRaceState(); second++) {
			Engine.runSeconds(1f);
			if (player().GetComponent<CarSkills>().getSkillTimeActive())
				stunned++;
		}
		Assert.True(stunned > 0);
		Assert.True(player().GetComponent<CarRace>().getRaceState());
		// After finishing, the car must settle back to track level, with y near 0.
		runUntil(() => Mathf.Abs(player().position.y) < 0.1f, 5);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aCarFurtherAlongTheSameStretchIsAheadOnTheHud()
	{
		startRace(2, 2);
		Transform rival = race().getCars()[3];
		// The player and rival 3 both pass checkpoints 0 to 9. The rival is then placed 40 units
		// past 9 toward 10, so it leads on that stretch and the player reads 2/4.
		for (int i = 0; i <= 9; i++) {
			driveThrough(i);
			driveThrough(i, rival);
		}
		rival.position = Vector3.MoveTowards(checkpoint(9).transform.position, checkpoint(10).transform.position, 40f);
		Engine.run(2);
		Assert.Equal(1, race().getCarPosition(rival));
		Assert.Equal("2/4", hud("PositionBar"));
		// A time under a minute shows as 00:ss:mmm.
		Assert.Matches(@"^00:\d\d:\d\d\d$", hud("CompetitiveTime"));
	}

	[Fact]
	public void aSkippedCheckpointOrALimitPutsTheCarBack()
	{
		startRace(2, 2);
		driveThrough(0);
		driveThrough(1);
		Vector3 spawn = checkpoint(1).transform.position;
		// Jumping from checkpoint 1 to 7 puts the car back within 8 units of checkpoint 1, almost
		// stopped and still at waypoint 1.
		driveThrough(7);
		Assert.True((player().position - spawn).magnitude < 8f);
		Assert.True(player().GetComponent<CarController>().getSpeed() < 1f);
		Assert.Equal(1, player().GetComponent<CarRace>().getCurrentWaypoint());
		Engine.runSeconds(1f);
		// Touching the Limit collider also returns the car there, without changing the lap.
		Engine.send(player().gameObject, "OnTriggerEnter", GameObject.Find("Cenario/Essentials/Limit").GetComponent<Collider>());
		Engine.step();
		Assert.True((player().position - spawn).magnitude < 8f);
		Assert.Equal(1, player().GetComponent<CarRace>().getCurrentPlayerLap());
	}

	[Fact]
	public void pauseAndCameraKeys()
	{
		startRace(2, 2);
		// P toggles the time scale between 0 and 1; further down, C swaps the car camera for the
		// front camera.
		Input.press(KeyCode.P);
		Engine.run(2);
		Assert.Equal(0f, Time.timeScale);
		Input.press(KeyCode.P);
		Engine.run(2);
		Assert.Equal(1f, Time.timeScale);
		Input.press(KeyCode.C);
		Engine.run(2);
		Assert.NotNull(GameObject.Find("Race(Clone)/FrontCamera"));
		Assert.Null(GameObject.Find("Race(Clone)/PlayerCars/Corvette/Camera"));
	}

	[Fact]
	public void everyPlayerCarModelIsThePlayers()
	{
		startRace(2, 2);
		SelectedCarControll models = GameObject.Find("Race(Clone)/PlayerCars").GetComponent<SelectedCarControll>();
		// Each of the eight selectable models passes the static name check, and no rival passes
		// the instance check.
		for (int id = 1; id <= 8; id++)
			Assert.True(RaceScriptNew.isPlayerCar(models.getSelectedCarTransform(id).name), "car " + id);
		Assert.All(race().getCars().Skip(1), rival => Assert.False(race().isPlayerCar(rival)));
	}
}
