/*
 * Checks skills from their purchase on the skill screen to their effects in a race, using the Play
 * helpers startRace, race, player and driveThrough. Skills are stored in the PPC keys Skill 1 and
 * Skill 2 before startRace(2, 2). Effects are then read from a car's Warning child, its
 * CarController speed and its CarSkills or AICarSkills flags. rivalsFireEvery1_5s edits the loaded
 * Race prefab, so it must run before the race starts for rivals built from that prefab to fire on
 * that interval. Hazards and pickups are spawned on the player, or reached by moving the player
 * onto them, and one step then lets their triggers run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;
using static Play;

/// <summary>Skills: choosing them, using them in the race, hazards, and pickups.</summary>
public class SkillTests
{
	/// <summary>
	/// Path prefix of the skill screen's widgets.
	/// </summary>
	const string Shop = "Controll/SelectSkill(Clone)/CanvasSelectSkill/Component/";

	public SkillTests() { Host.start(); }

	/// <summary>
	/// Reads the texture name of a slot's image, which names the skill in that slot or reads Empty.
	/// </summary>
	static string slotImage(int slot) { return GameObject.Find(Shop + "PlayerSkill" + slot + "/Frame/Image").GetComponent<RawImage>().texture.name; }
	static bool warned(Transform car) { return car.Find("Warning").gameObject.activeSelf; }
	static float speed(Transform car) { return car.GetComponent<CarController>().getSpeed(); }

	/// <summary>Sets, as the inspector would, the rivals to fire every 1.5 s at the car ahead.</summary>
	static void rivalsFireEvery1_5s()
	{
		// true includes inactive children, so every rival in the prefab gets the new interval.
		foreach (AICarSkills rival in Resources.Load<GameObject>("Race").GetComponentsInChildren<AICarSkills>(true))
			rival.fireInterval = 1.5f;
	}

	/// <summary>Starts a race in which the last two rivals are ahead of the player; the car just ahead of the player.</summary>
	static Transform raceWithTwoRivalsAhead()
	{
		// Calls driveThrough with 0 and then 1 for each car after the first two, which should put
		// those cars ahead of the player. The car returned is the one race() reports as the
		// player's target.
		startRace(2, 2);
		foreach (Transform rival in race().getCars().Skip(2)) {
			driveThrough(0, rival);
			driveThrough(1, rival);
		}
		return race().getCarTarget(player());
	}

	[Fact]
	public void skillsAreBoughtWonByAdRemovedAndTakenToTheRace()
	{
		// The two purchases take cash from 5,000 down to 1,500.
		PPC.SetInt("Cash", 5000);
		Host.controll().goSelectSkill();
		Engine.run(2);
		// Skill1 (1) stores 1 in slot 1 and Skill6 (1) stores 6 in slot 2, shown as
		// FollowSingleMissile and BubbleForce.
		click(Shop + "Skill1 (1)");
		click(Shop + "Skill6 (1)");
		Assert.Equal((1, 6, 1500), (PPC.GetInt("Skill 1"), PPC.GetInt("Skill 2"), PPC.GetInt("Cash")));
		Assert.Equal(("FollowSingleMissile", "BubbleForce"), (slotImage(1), slotImage(2)));
		Assert.Equal("$1,500", text(Shop + "CashText"));
		// Removing slot 1 sets Skill 1 to 0 without refunding any cash.
		click(Shop + "RemoveSkill1");
		Assert.Equal((0, "Empty"), (PPC.GetInt("Skill 1"), slotImage(1)));
		Transform cash = GameObject.Find(Shop + "CashText").transform;
		// With 1,500 left, Skill2 (1) is refused: nothing is stored and CashText shakes.
		click(Shop + "Skill2 (1)");
		Assert.NotEqual(0f, cash.localPosition.x);
		Assert.Equal((0, 1500), (PPC.GetInt("Skill 1"), PPC.GetInt("Cash")));
		// Skill3 (2) is earned through an ad. With no ad ready it shows the AdFailed alert. Once a
		// rewarded video is made ready to finish, the same click stores 3 (FireBall) in the empty
		// slot 1 at no cost.
		click(Shop + "Skill3 (2)");
		Assert.NotNull(GameObject.Find(Shop + "AdFailedAlertSkill(Clone)"));
		click(Shop + "AdFailedAlertSkill(Clone)/Cancel");
		Advertisement.makeReady("rewardedVideo", ShowResult.Finished);
		click(Shop + "Skill3 (2)");
		Assert.Equal((3, "FireBall", 1500), (PPC.GetInt("Skill 1"), slotImage(1), PPC.GetInt("Cash")));
		// Continue loads SceneLoading.
		click(Shop + "Continue");
		Assert.Equal("SceneLoading", Engine.activeScene);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theSkillButtonFiresTheChosenMissilesAtTheCarsAhead()
	{
		PPC.SetInt("Skill 1", 1);
		PPC.SetInt("Skill 2", 2);
		Transform target = raceWithTwoRivalsAhead();
		// With the two later cars ahead, the player is in 3rd place.
		Assert.Equal(3, race().getCarPosition(player()));
		click("Canvas(Clone)/SkillButton");
		// 0.3 s after firing, the target shows its Warning. Three seconds later the hit has
		// cleared the warning, nearly stopped the car, set its skill time active and left an
		// Explosion.
		Engine.runSeconds(0.3f);
		Assert.True(warned(target));
		Engine.runSeconds(3f);
		Assert.False(warned(target));
		Assert.True(speed(target) < 1f);
		Assert.True(target.GetComponent<AICarSkills>().getSkillTimeActive());
		Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "Explosion(Clone)");
		// After each further click there must be one FollowMissileLoadingScript per car ahead
		// (position - 1), and the third click adds none beyond that.
		click("Canvas(Clone)/SkillButton");
		Assert.Equal(race().getCarPosition(player()) - 1, Object.FindObjectsOfType<FollowMissileLoadingScript>().Length);
		click("Canvas(Clone)/SkillButton");
		Assert.Equal(race().getCarPosition(player()) - 1, Object.FindObjectsOfType<FollowMissileLoadingScript>().Length);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aHomingMissileFiredBesideARivalChasesTheCarAheadOfTheShooter()
	{
		PPC.SetInt("Skill 1", 1);
		Transform target = raceWithTwoRivalsAhead();
		// Places car 1 three units ahead of the player and 2.5 units to its right. The missile
		// still warns the target ahead and never the player.
		race().getCars()[1].position = player().position + player().forward * 3 + player().right * 2.5f;
		click("Canvas(Clone)/SkillButton");
		Engine.runSeconds(0.3f);
		Assert.True(warned(target));
		Assert.False(warned(player()));
	}

	[Fact]
	public void aRivalsMissileStopsThePlayerAndClearsTheWarning()
	{
		rivalsFireEvery1_5s();
		startRace(2, 2);
		// With rivals firing every 1.5 s, the player is warned by 1.7 s, and another 1.2 s lets
		// the missile land.
		Engine.runSeconds(1.7f);
		Assert.True(warned(player()));
		Engine.runSeconds(1.2f);
		Assert.False(warned(player()));
		Assert.True(player().GetComponent<CarSkills>().getSkillTimeActive());
		Assert.True(speed(player()) < 1f);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aShieldedCarIsNotStoppedAndItsWarningIsCleared()
	{
		PPC.SetInt("Skill 1", 6);
		rivalsFireEvery1_5s();
		startRace(2, 2);
		// Skill 6 shields the player, so the hit clears the warning but sets no skill time and
		// leaves the speed above 30.
		click("Canvas(Clone)/SkillButton");
		Assert.True(player().GetComponent<CarSkills>().isBubbleForce());
		Engine.runSeconds(1.7f);
		Assert.True(warned(player()));
		Engine.runSeconds(1.2f);
		Assert.False(warned(player()));
		Assert.False(player().GetComponent<CarSkills>().getSkillTimeActive());
		Assert.True(speed(player()) > 30f);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void hazardsOnTheTrackReachTheCar()
	{
		startRace(2, 2);
		Engine.runSeconds(2.5f);
		// Each hazard is spawned at the player's position, so one step lets its trigger reach the
		// car.
		Object.Instantiate(Resources.Load<GameObject>("Itens/Sphere"), player().position, Quaternion.identity);
		Engine.step();
		// The sphere switches the driver's animator to the "dano" state.
		Assert.True(player().Find("PlayerArtists/tee_grizzley").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("dano"));
		Object.Instantiate(Resources.Load<GameObject>("Itens/Smoke"), player().position, Quaternion.identity);
		Engine.step();
		Assert.NotNull(GameObject.Find("Canvas(Clone)/SmokeEffect"));
		GameObject bottle = Object.Instantiate(Resources.Load<GameObject>("Itens/LiquidBottle"), player().position, Quaternion.identity);
		Engine.step();
		Assert.True(player().GetComponent<CarSkills>().activeLiquidBottle);
		// The bottle is gone 2.3 s after it hits.
		Engine.runSeconds(2.3f);
		Assert.True(bottle == null);
		// A FireBall placed 15 units ahead and turned 180° heads back at the player. Within half a
		// second it hits, plays Impact, sets skill time active and destroys itself.
		Object.Instantiate(Resources.Load<GameObject>("Itens/FireBall"), player().position + player().forward * 15, player().rotation * Quaternion.Euler(0, 180, 0));
		Engine.runSeconds(0.5f);
		Assert.True(player().Find("Impact").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(player().Find("Impact").GetComponent<AudioSource>().isPlaying);
		Assert.True(player().GetComponent<CarSkills>().getSkillTimeActive());
		Assert.Empty(Object.FindObjectsOfType<FireBall>());
	}

	[Fact]
	public void pickupsRefillTheWeaponsAndBoostTheTopSpeedForAWhile()
	{
		// Firing skill 3 leaves the weapon with 0 ammo. Driving onto the ammo pickup brings it
		// back to 1 and destroys the pickup.
		PPC.SetInt("Skill 1", 3);
		startRace(2, 2);
		click("Canvas(Clone)/SkillButton");
		Weapon fireball = player().GetComponentInChildren<Weapon>();
		Assert.Equal(0, fireball.ammo);
		GameObject ammo = Object.FindObjectOfType<CollectableEffectAmmo>().gameObject;
		player().position = ammo.transform.position;
		Engine.step();
		Assert.Equal(1, fireball.ammo);
		Assert.True(ammo == null);
		// The speed pickup raises the top speed from 100 to 150, and five seconds later it is back
		// at 100 with the pickup gone.
		GameObject boost = Object.FindObjectOfType<CollectableEffectMaxSpeed>().gameObject;
		player().position = boost.transform.position;
		Engine.step();
		Assert.Equal(150f, player().GetComponent<CarController>().m_Topspeed);
		Engine.runSeconds(5f);
		Assert.Equal(100f, player().GetComponent<CarController>().m_Topspeed);
		Assert.True(boost == null);
	}
}
