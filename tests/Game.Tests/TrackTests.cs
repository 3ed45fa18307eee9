/*
 * Starts a race with startRace(2, 2) and checks the track's scripted behaviour. The tests move
 * cars onto props, send trigger messages through Engine.send, or run time, then read rotation,
 * velocity, particles and audio. Turn and gravity checks compare the change in a value after one
 * message with an amount scaled by Time.deltaTime. The graphics test sets PPC Graphic before each
 * startRace.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Track guidance, gravity zones, reactive props and scenery in a race scene.</summary>
public class TrackTests
{
	/// <summary>
	/// Path prefix of the race props.
	/// </summary>
	const string Props = "Cenario/Props/";

	public TrackTests() { Host.start(); }

	static GameObject find(string path) { return GameObject.Find(path); }
	static bool playing(string path) { return find(path).GetComponent<ParticleSystem>().isPlaying; }

	[Fact]
	public void guidanceSensorsTurnTheCarAtABarrier()
	{
		startRace(2, 2);
		Transform rival = race().getCars()[1];
		Collider barrier = find(Props + "Barrier").GetComponent<Collider>();
		// Moves the rival so its Left sensor sits on the barrier. One step then turns it by about
		// 30°.
		float yaw = rival.eulerAngles.y;
		rival.position += barrier.transform.position - rival.Find("Sensors/Left").position;
		Engine.step();
		Assert.InRange(Mathf.DeltaAngle(yaw, rival.eulerAngles.y), 29f, 31f);
		// turns sends OnTriggerEnter from a single sensor and checks the change in yaw to within
		// 0.05°. Nesting DeltaAngle keeps wrap-around out of the check: going from 355° to 5°
		// counts as +10.
		void turns(string sensor, float expected)
		{
			float before = rival.eulerAngles.y;
			Engine.send(rival.Find("Sensors/" + sensor).gameObject, "OnTriggerEnter", barrier);
			Assert.InRange(Mathf.DeltaAngle(expected, Mathf.DeltaAngle(before, rival.eulerAngles.y)), -0.05f, 0.05f);
		}
		// Adjust turns by -10° at once, the Right sensors turn by a rate multiplied by one frame's
		// deltaTime, and Stop does not turn at all.
		turns("Adjust", -10f);
		turns("RightBack", 20 * Time.deltaTime);
		turns("RightCentral", -170 * Time.deltaTime);
		turns("RightFront", -100 * Time.deltaTime);
		turns("Stop", 0f);
	}

	[Fact]
	public void onItsSecondLapARivalMeetingABarrierLinesUpWithIt()
	{
		startRace(2, 2);
		Transform rival = race().getCars()[1];
		// Waits until the rival's currentLap entry at index 1 reaches 2.
		runUntil(() => rival.GetComponent<CarRace>().currentLap[1] >= 2, 120);
		Transform barrier = find(Props + "Barrier").transform;
		Engine.send(rival.Find("Sensors/Right").gameObject, "OnTriggerEnter", barrier.GetComponent<Collider>());
		// On that lap, the Right sensor sets the rival's yaw equal to the barrier's.
		Assert.InRange(Mathf.DeltaAngle(barrier.eulerAngles.y, rival.eulerAngles.y), -0.05f, 0.05f);
	}

	[Fact]
	public void gravityZonesAccelerateTheCarsAndTheSatelliteFallsToTheTrack()
	{
		startRace(2, 2);
		Collider zone = find(Props + "GravityZone").GetComponent<Collider>();
		Rigidbody player = Play.player().GetComponent<Rigidbody>();
		Vector3 before = player.velocity;
		Engine.send(player.gameObject, "OnTriggerStay", zone);
		// One OnTriggerStay adds 10 × deltaTime upward to the player's velocity, for example 0.2
		// when deltaTime is 0.02.
		Assert.Equal(10 * Time.deltaTime, player.velocity.y - before.y, 3);
		Rigidbody rival = race().getCars()[1].GetComponent<Rigidbody>();
		before = rival.velocity;
		Engine.send(rival.gameObject, "OnTriggerStay", zone);
		// The rival gets -18 × deltaTime instead.
		Assert.Equal(-18 * Time.deltaTime, rival.velocity.y - before.y, 3);
		// Rolling the zone by ±10° adds roll / 10 × deltaTime sideways, so +10° gives +1 ×
		// deltaTime and -10° gives -1 × deltaTime.
		foreach (float roll in new[] { 10f, -10f }) {
			zone.transform.rotation = Quaternion.Euler(0, 0, roll);
			before = rival.velocity;
			Engine.send(rival.gameObject, "OnTriggerStay", zone);
			Assert.Equal(roll / 10 * Time.deltaTime, rival.velocity.x - before.x, 3);
		}
		Transform satellite = find(Props + "Satellite").transform;
		// Within 1.5 s the satellite is down near the track, with y between -1 and 3, and is still
		// falling.
		Engine.runSeconds(1.5f);
		Assert.InRange(satellite.position.y, -1f, 3f);
		Assert.True(satellite.GetComponent<Rigidbody>().velocity.y < 0);
	}

	[Fact]
	public void reactivePropsAnswerTheCars()
	{
		// Effect volume 0.4 becomes the audience's audio volume.
		PPC.SetFloat("Effect volume", 0.4f);
		startRace(2, 2);
		Transform player = Play.player();
		Assert.Equal(0.4f, find(Props + "Audience").GetComponent<AudioSource>().volume);
		GameObject hydrant = find(Props + "Hydrant");
		// Each prop is reached by moving the player onto it and stepping once.
		player.position = hydrant.transform.position;
		Engine.step();
		Assert.True(playing(Props + "Hydrant/Water") && find(Props + "Hydrant/Water").GetComponent<AudioSource>().isPlaying);
		GameObject cone = find(Props + "Cone");
		player.position = cone.transform.position;
		Engine.step();
		// The spectator is removed and leaves Blood, the dog leaves a ClickSound, and Coin5 lights
		// the player's CoinGlow.
		GameObject spectator = find(Props + "Audience/Spectator0");
		player.position = spectator.transform.position;
		Engine.step();
		Assert.True(spectator == null);
		Assert.NotNull(find("Blood(Clone)"));
		player.position = find(Props + "Dog").transform.position;
		Engine.step();
		Assert.NotNull(find("ClickSound(Clone)"));
		player.position = find("Cenario/Coin5").transform.position;
		Engine.step();
		Assert.True(player.Find("CoinGlow").GetComponent<ParticleSystem>().isPlaying);
		// Clicking the crate replaces it with CrateBroken.
		click(Props + "Crate");
		Assert.Null(find(Props + "Crate"));
		Assert.NotNull(find("CrateBroken(Clone)"));
		// The hit cone is gone after 1 s, and the hydrant after 5 s in total.
		Engine.runSeconds(1f);
		Assert.True(cone == null);
		Engine.runSeconds(4f);
		Assert.True(hydrant == null);
		GameObject banner = find("Canvas(Clone)/Banner");
		// Clicking the banner disables its Actor, BannerReplay enables it again, and 2 s later the
		// banner is gone.
		click("Canvas(Clone)/Banner");
		Assert.False(banner.GetComponent<eeGames.Actor.Actor>().enabled);
		click("Canvas(Clone)/Banner/BannerReplay");
		Assert.True(banner.GetComponent<eeGames.Actor.Actor>().enabled);
		Engine.runSeconds(2f);
		Assert.True(banner == null);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void hydrantAndDebrisFollowTheirGraphicsGates()
	{
		// At Graphic 4 the hydrant's water does not play, yet the debris plays within 300 steps.
		// At Graphic 3 the debris never plays.
		PPC.SetInt("Graphic", 4);
		startRace(2, 2);
		Play.player().position = find(Props + "Hydrant").transform.position;
		Engine.step();
		Assert.False(playing(Props + "Hydrant/Water"));
		// Records whether Debris played on any of the 300 steps.
		bool debris = false;
		for (int i = 0; i < 300; i++) {
			Engine.step();
			debris |= playing(Props + "DebrisZone/Debris");
		}
		Assert.True(debris);
		PPC.SetInt("Graphic", 3);
		startRace(2, 2);
		for (int i = 0; i < 300; i++) {
			Engine.step();
			Assert.False(playing(Props + "DebrisZone/Debris"));
		}
	}

	[Fact]
	public void sceneryMovesByItself()
	{
		startRace(2, 2);
		Light siren = find("Cenario/Scenery/Siren").GetComponent<Light>();
		bool lit = siren.enabled;
		// The siren toggles within 0.12 s.
		Engine.runSeconds(0.12f);
		Assert.NotEqual(lit, siren.enabled);
		Transform helicopter = find("Cenario/Scenery/Helicopter").transform;
		// Clicking the helicopter lifts it to about 40 with no dust after 2.1 s. Five seconds
		// later it is back at 30, with a dust rate of 15.
		click("Cenario/Scenery/Helicopter");
		Engine.runSeconds(2.1f);
		Assert.InRange(helicopter.position.y, 39.5f, 40.5f);
		Assert.Equal(0f, helicopter.Find("Dust").GetComponent<ParticleSystem>().emission.rateOverTime.constant);
		Engine.runSeconds(5f);
		Assert.Equal(30f, helicopter.position.y);
		Assert.Equal(15f, helicopter.Find("Dust").GetComponent<ParticleSystem>().emission.rateOverTime.constant);
		// The windmill, the sign and the bird move on their own.
		Assert.NotEqual(0f, find("Cenario/Scenery/Windmill").transform.eulerAngles.z);
		Assert.NotEqual(0f, find("Cenario/Scenery/Sign").transform.eulerAngles.y);
		Assert.InRange(find("Cenario/Scenery/Bird").transform.position.x, -40f, 50f);
		Transform monkey = find(Props + "DebrisZone/Monkey").transform;
		Vector3 start = monkey.position;
		Engine.runSeconds(1f);
		// The monkey moves only along x.
		Assert.NotEqual(start.x, monkey.position.x);
		Assert.Equal((start.y, start.z), (monkey.position.y, monkey.position.z));
		Transform spawner = find("Cenario/Scenery/BallSpawner").transform;
		// All of BallSpawner's children are Sphere clones, and after 20 s there are between 1 and
		// 3 of them.
		Assert.True(spawner.childCount > 0);
		Assert.All(spawner.Cast<Transform>(), ball => Assert.Equal("Sphere(Clone)", ball.name));
		Engine.runSeconds(20f);
		Assert.InRange(spawner.childCount, 1, 3);
		// An Explosion instance removes itself within 2.1 s.
		GameObject explosion = Object.Instantiate(Resources.Load<GameObject>("Itens/Explosion"));
		Engine.runSeconds(2.1f);
		Assert.True(explosion == null);
	}
}
