using UnityEngine;

/// <summary>
/// The cash a finished race pays, by the rule the results screen uses: a base of 1000 per race,
/// 80 per coin collected, 300 per difficulty level per race, and a place bonus of
/// (4 / place) * 200 per race (800, 400, 200, 200 for places 1 to 4).
/// </summary>
public static class CalculateReward {

	const int baseCash = 1000;
	const int coinCash = 80;
	const int difficultCash = 300;
	const int placeCash = 200;

	/// <summary>
	/// A single race: the coins collected in it, at the chosen difficulty.
	/// </summary>
	public static int RaceCampaign(int position, Transform car){
		return reward (1, position, car.root.GetComponent<RaceScriptNew> ().getCoins (), PPC.GetInt ("Difficult"));
	}

	/// <summary>
	/// The whole grand prix, paid after its last race by the final standing: every race of it and
	/// the coins collected over all of them.
	/// </summary>
	public static int RaceGrandPrix(int standing, Transform car){
		return reward (races (car), standing, PPC.GetInt ("Coins"), PPC.GetInt ("Difficult"));
	}

	/// <summary>
	/// A grand prix finished last: the base for every race and the coins, with no difficulty or
	/// place bonus.
	/// </summary>
	public static int RaceGrandPrixLose(Transform car){
		return races (car) * baseCash + PPC.GetInt ("Coins") * coinCash;
	}

	/// <summary>
	/// An online race, which has no difficulty setting.
	/// </summary>
	public static int RaceMultiplayer(int position, Transform car){
		return reward (1, position, car.root.GetComponent<RaceScriptNew> ().getCoins (), 0);
	}

	static int races(Transform car){
		return car.root.GetComponent<RacesConstantsScript> ().getTotalRaces ();
	}

	static int reward(int races, int position, int coins, int difficult){
		return races * (baseCash + difficult * difficultCash + (4 / Mathf.Max (position, 1)) * placeCash) + coins * coinCash;
	}
}
