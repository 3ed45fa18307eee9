using System;

/// <summary>
/// The player's progress as it is stored in the cloud: read from PlayerPrefs into a Save, which is
/// kept as JSON under "SAVE".
/// </summary>
public class GameDataManagerScript {

	/// <summary>
	/// Cash, the owned artists (Artist1-10) and cars (Car1-8), the city stars and the leaderboard
	/// and statistics counters.
	/// </summary>
	[Serializable]
	public class Save {
		public int cash;
		public int[] artists = new int[RacesConstantsScript.TOTALARTISTNUMBER];
		public int[] cars = new int[RacesConstantsScript.TOTALCARNUMBER];
		public int[] chicagoStars = new int[6];
		public int[] newYorkStars = new int[6];
		public int winTimes;
		public int rollTimes;
		public int leaderWins;
		public int leaderPoints;
	}

	/// <summary>
	/// Reads the progress now held in PlayerPrefs.
	/// </summary>
	public static Save getLocalSave(){
		Save save = new Save ();
		save.cash = PPC.GetInt ("Cash");
		for (int i = 0; i < save.artists.Length; i++)
			save.artists [i] = PPC.GetArtist (i + 1);
		for (int i = 0; i < save.cars.Length; i++)
			save.cars [i] = PPC.GetCar (i + 1);
		for (int i = 0; i < save.chicagoStars.Length; i++) {
			save.chicagoStars [i] = PPC.GetStars ("Chicago", i + 1);
			save.newYorkStars [i] = PPC.GetStars ("NewYork", i + 1);
		}
		save.winTimes = PPC.GetInt ("WINTIMES");
		save.rollTimes = PPC.GetInt ("ROLLTIMES");
		save.leaderWins = PPC.GetInt ("LEADERWINS");
		save.leaderPoints = PPC.GetInt ("LEADERPOINTS");
		return save;
	}
}
