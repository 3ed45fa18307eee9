/*
 * Drives the performer and car selection screens through the Host, Engine and PPC helpers and the
 * functions imported from Play, and checks what each click stores in PPC. xUnit builds a new
 * instance for each test, so Host.start() runs before every one. Each test follows the same order:
 * set cash or flags in PPC, open a screen through Host.controll(), step or run time so the screen
 * builds, then click widgets by their full scene path and compare text, visibility and stored
 * values. Several tests end by requiring Engine.errors to be empty.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>Choosing, buying and renting a performer and a car.</summary>
public class SelectionTests
{
	/// <summary>
	/// Path prefix of the performer screen's widgets, to which the tests append child names before
	/// passing them to text, shown and click.
	/// </summary>
	const string Artist = "Controll/SelectArtist(Clone)/CanvasArtistSelection/Component/";
	const string Car = "Controll/SelectCar(Clone)/CanvasSelectCar/Component/";

	public SelectionTests() { Host.start(); }


	[Fact]
	public void performerIsRentedBoughtAndSelected()
	{
		// 20,000 covers renting for 1,000 and then buying for 10,000, which leaves the 9,000
		// checked later.
		PPC.SetInt("Cash", 20000);
		Host.controll().goSelectArtist();
		Engine.step();
		Assert.Equal("ARTIST 1", text(Artist + "ArtistNameText"));
		// The first performer needs no purchase, and there is nothing to its left.
		Assert.False(shown(Artist + "Buy"));
		Assert.False(shown(Artist + "Left"));
		// Swipes forward, then runs half a second of game time before the next name is read.
		Host.swipe(true);
		Engine.runSeconds(0.5f);
		Assert.Equal("ARTIST 2", text(Artist + "ArtistNameText"));
		Assert.Equal("Buy $10,000", text(Artist + "Buy/Lock/ArtistValueText"));
		Assert.Equal("Rent $1,000", text(Artist + "Rent/Lock/ArtistValueText"));
		Assert.True(shown(Artist + "ImageBlock"));
		// Selecting a performer that is still locked leaves Selected Artist at 0.
		click(Artist + "Select");
		Assert.Equal(0, PPC.GetInt("Selected Artist"));
		click(Artist + "Rent");
		// 20,000 - 1,000 rent = 19,000. The rent grants 3 races, as both GetRentedArtist and the
		// RacesLeft text show.
		Assert.Equal(19000, PPC.GetInt("Cash"));
		Assert.Equal(3, PPC.GetRentedArtist(2));
		Assert.Equal("3 RACES LEFT", text(Artist + "Seal/RacesLeft"));
		// The rent also writes the new cash into the SAVE string.
		Assert.Contains("\"cash\":19000", PPC.GetString("SAVE"));
		// Buying after renting still charges the full 10,000: 19,000 - 10,000 = 9,000.
		click(Artist + "Buy");
		Assert.Equal(9000, PPC.GetInt("Cash"));
		Assert.Equal(1, PPC.GetArtist(2));
		Assert.Equal("$9,000", text(Artist + "CashText"));
		Assert.True(shown(Artist + "Seal/Owned"));
		Assert.False(shown(Artist + "Buy"));
		click(Artist + "Select");
		Assert.Equal(2, PPC.GetInt("Selected Artist"));
		// Selecting an owned performer moves on to the car screen.
		Assert.Equal(new[] { "SelectCar(Clone)" }, screens());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void withoutEnoughCashNothingIsBoughtAndTheCashShakes()
	{
		// 900 is too little for either purchase of performer 3.
		PPC.SetInt("Cash", 900);
		PPC.SetInt("Selected Artist", 3);
		Host.controll().goSelectArtist();
		Engine.step();
		Transform cash = GameObject.Find(Artist + "CashText").transform;
		click(Artist + "Buy");
		click(Artist + "Rent");
		// A refused purchase shifts CashText sideways, and half a second later it is back at x =
		// 0.
		Assert.NotEqual(0f, cash.localPosition.x);
		Assert.Equal(900, PPC.GetInt("Cash"));
		Assert.Equal(0, PPC.GetArtist(3));
		Assert.Equal(0, PPC.GetRentedArtist(3));
		// When nothing is bought, nothing is saved.
		Assert.Equal("", PPC.GetString("SAVE"));
		Engine.runSeconds(0.5f);
		Assert.Equal(0f, cash.localPosition.x);
		// With Game Mode 2, clicking the lock image opens an alert, and clicking the alert closes
		// it.
		PPC.SetInt("Game Mode", 2);
		click(Artist + "ImageBlock");
		Assert.True(shown(Artist + "Alert"));
		click(Artist + "Alert");
		Assert.False(shown(Artist + "Alert"));
	}

	[Fact]
	public void ownedPerformersAchievementsAreSentAgainOnOpening()
	{
		// Signs in first so that the unlock calls reach the Play Games double.
		GooglePlayGames.PlayGamesPlatform.Instance.acceptSignIn = true;
		GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(null);
		PPC.SetArtist(2, 1);
		PPC.SetArtist(10, 1);
		Host.controll().goSelectArtist();
		Engine.step();
		// Opening the screen alone unlocks the achievements of both owned performers. The list is
		// sorted because the order in which they are sent is not asserted.
		Assert.Equal(new[] { "ACHIEVEMENT_ID_ARTIST_10", "ACHIEVEMENT_ID_ARTIST_2" }, GooglePlayGames.PlayGamesPlatform.Instance.unlockedAchievements.OrderBy(a => a));
	}

	[Fact]
	public void carIsBoughtWithItsStatsShownAndSelected()
	{
		// Buying car 2 for 20,000 leaves 50,000 - 20,000 = 30,000.
		PPC.SetInt("Cash", 50000);
		Host.controll().goSelectCar();
		// Two seconds give the stat bars time to fill and the model time to turn.
		Engine.runSeconds(2f);
		Assert.Equal(1, PPC.GetInt("Selected Car"));
		// (77 - 65) / 25 = 0.48, compared to one decimal place.
		Assert.Equal((77f - 65) / 25, GameObject.Find(Car + "Speed/SpeedColor").GetComponent<Image>().fillAmount, 1);
		// 5 / 12 ≈ 0.42, also compared to one decimal place.
		Assert.Equal(5f / 12, GameObject.Find(Car + "Acceleration/AccelerationColor").GetComponent<Image>().fillAmount, 1);
		// Opening the car screen logs a Screens event with a SceneCar key.
		Assert.Contains(Analytics.events, e => e.Key == "Screens" && e.Value.ContainsKey("SceneCar"));
		Assert.NotEqual(0f, GameObject.Find("Controll/SelectCar(Clone)/ControllSelectCar/Models/Car1").transform.eulerAngles.y);
		click(Car + "Right");
		Engine.runSeconds(0.5f);
		Assert.Equal("BUY $20,000", text(Car + "Buy/Lock/CarValueText"));
		click(Car + "Buy");
		Assert.Equal(30000, PPC.GetInt("Cash"));
		Assert.Equal(1, PPC.GetCar(2));
		Engine.runSeconds(2f);
		Assert.InRange(GameObject.Find(Car + "Speed/SpeedColor").GetComponent<Image>().fillAmount, 0.53f, 0.57f);
		click(Car + "Select");
		Assert.Equal(2, PPC.GetInt("Selected Car"));
		// Selecting a car moves on to the skill screen.
		Assert.Equal(new[] { "SelectSkill(Clone)" }, screens());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void unavailableCarsLeaveTheListWithTheirPricesAndModels()
	{
		// Edits the loaded prefab before the screen is created, so indices 2 and 5 (Car3 and Car6)
		// are marked unavailable.
		SelectCarControll prefab = Resources.Load<GameObject>("Home/SelectCar").GetComponentInChildren<SelectCarControll>(true);
		prefab.carsAvailable[2] = false;
		prefab.carsAvailable[5] = false;
		Host.controll().goSelectCar();
		Engine.step();
		Transform models = GameObject.Find("Controll/SelectCar(Clone)/ControllSelectCar/Models").transform;
		// Of the eight models, Car3 and Car6 are gone.
		Assert.Equal(new[] { "Car1", "Car2", "Car4", "Car5", "Car7", "Car8" }, models.Cast<Transform>().Select(t => t.name));
		// Prices of the cars after Car1, in order: Car2, Car4, Car5, Car7 and Car8. N0 formats
		// each one with thousands separators, for example 20000 becomes 20,000.
		foreach (int price in new[] { 20000, 40000, 50000, 70000, 80000 }) {
			click(Car + "Right");
			Engine.runSeconds(0.6f);
			Assert.Equal("BUY $" + price.ToString("N0"), text(Car + "Buy/Lock/CarValueText"));
		}
		// Past the last car there is no Right button.
		Assert.False(shown(Car + "Right"));
		Assert.Empty(Engine.errors);
	}
}
