/*
 * Wraps PlayerPrefs for the game's saved data. String constants name the stored keys, and typed
 * setters and getters pass through to PlayerPrefs. Helpers for per-item data build one key by
 * joining a prefix and an id, so a getter only finds what the matching setter wrote with the same
 * prefix and id text.
 */
using UnityEngine;

public static class PPC {
	//Keys utilizados no Save
	
	//Informacoes de configuracao | Game config
	public const string GAMEMODE = "Game Mode";

	public const string DIFFICULT = "Difficult";
	public const string GRAPHIC = "Graphic";
	public const string CAMERAMODE = "Camera Mode";
	public const string EFFECTVOLUME = "Effect volume";
	public const string SLIDEREFFECTVOLUME = "EffectVolume";
	public const string MUSICVOLUME = "Music volume";
	public const string SELECTMUSIC = "Select music";								//1 - Local Music 2 - Radio 3 - MyFavorites
	public const string STARTED = "Started";
	public const string LASTMUSICPLAYED = "LastMusicPlayed";
	
	public const string CONTROLL = "Controll";
	public const string CONTROLSENSIBILITY = "Controll Sensibility";
	
	//Informacoes da navegacao entre cenas | Navigation data
	public const string MULTIPLAYERSCENE = "Multiplayer Scene";
	public const string HOMESCREEN = "HomeScreen";
	public const string SCENESELECTION = "Scene Selection";
	public const string BACKSCENE = "Back Scene";
	public const string SELECTEDCITY = "Selected City";
	
	//Informações sobre o player | player data
	public const string SELECTEDCAR = "Selected Car";
	public const string SELECTEDARTIST = "Selected Artist";
	public const string ARTIST = "Artist";
	public const string ARTIST1 = "Artist1";
    public const string CAR = "Car";
    public const string CARID = "Car ID ";
	public const string ARTISTID = "Artist ID ";
	
	public const string COINS = "Coins";
	public const string STAR= "Star";
	
	public const string CASH= "Cash";
	public const string RECORDTIME = "RecordTime";
	public const string GPPOINTS = "GP Points ";
													
	public const string NUMBERVICTORIES = "Number Victories";
	public const string NUMBERLOSES = "Number Loses";
	public const string RENTEDARTIST = "Rented Artist";
	public const string RENTEDCAR = "Rented Car";
	public const string PLAYERNAME = "PlayerName";
	public const string SKILL1 = "Skill 1";
	public const string SKILL2 = "Skill 2";
	public const string FIRSTTIME = "First Time";
	
	//Integration with clouds
	public const string SAVENAME = "SAVE";
	public const string WINTIMES = "WINTIMES";
	public const string ROLLTIMES = "ROLLTIMES";
	public const string LEADERWINS = "LEADERWINS";
	public const string LEADERPOINTS = "LEADERPOINTS";
	
	//Notifications
	public const string FIREBASETOKEN = "Firebase Token";
	public const string VERSION = "Version";
	
	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
	
	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat (key, value);
	}
	
	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString (key, value);
	}

	/// <summary>
	/// SetCar(3, 1) writes the key "Car3". This prefix has no space, unlike CARID, so "Car3" and
	/// "Car ID 3" are separate entries.
	/// </summary>
	public static void SetCar(int num, int value)
	{
		//Adicionando PlayerPrefs.Car+(num)
		string str = CAR + num;
		SetInt (str, value);
	}

	public static void SetArtist(int num, int value)
	{
		//Adicionando PlayerPrefs.Artist+(num)
		string str = ARTIST + num;
		SetInt (str, value);
	}

	/// <summary>
	/// SetRecord("Chicago", 2, t) stores t under "ChicagoRecordTime2".
	/// </summary>
	public static void SetRecord(string city, int step, float value)
	{
		//Adicionando PlayerPrefs.SaoPauloRecordTime+(step)
		string str = city + RECORDTIME + step;
		SetFloat (str, value);
	}
	
	public static void SetGPPoints(string num, int value){
		//Adicionando PlayerPrefs.GPPoints
		string str = GPPOINTS + num;
		SetInt (str, value);
	}
	
	/// <summary>
	/// SetCityStars and SetStars build the same city+"Star"+step key. So SetStars("Chicago", 5, v)
	/// and SetCityStars("Chicago", "5", v) write the same "ChicagoStar5" entry that the progress
	/// screen sums.
	/// </summary>
	public static void SetCityStars(string city, string num, int value){
		//Adicionando PlayerPrefs.City+Star+(num)
		string str = city + STAR + num;
		SetInt (str, value);
	}
	
	public static void SetStars(string city, int step, int value)
	{
		//Adicionando PlayerPrefs.SaoPauloStar+(step)
		string str = city + STAR + step;
		SetInt (str, value);
	}
	
	/// <summary>
	/// Without a city, the key is just "Star"+num, separate from any city's stars.
	/// </summary>
	public static void SetRaceStars(string num, int value)
	{
		//Adicionando PlayerPrefs.Star+(num)
		string str = STAR + num;
		SetInt (str, value);
	}
	
	/// <summary>
	/// ARTISTID ends in a space, so num "2" gives "Artist ID 2". GPPOINTS and CARID build their
	/// keys the same way.
	/// </summary>
	public static void SetArtistID(string num, int value)
	{
		//Adicionando PlayerPrefs.Artist ID+(num)
		string str = ARTISTID + num;
		SetInt (str, value);
	}

	public static void SetCarID(string num, int value)
	{
		//Adicionando PlayerPrefs.Car ID+(num)
		string str = CARID + num;
		SetInt (str, value);
	}
	
	/// <summary>
	/// Rented keys have no separator, so artist 4 is stored as "Rented Artist4".
	/// </summary>
	public static void SetRentedArtist(int artistId, int value)
	{
		//Adicionando PlayerPrefs.Rented Artist+(artistId)
		string str = RENTEDARTIST + artistId;
		SetInt (str, value);
	}

	public static void SetRentedCar(int carId, int value)
	{
		//Adicionando PlayerPrefs.Rented Car+(carId)
		string str = RENTEDCAR + carId;
		SetInt (str, value);
	}
	
	
	
	/// <summary>
	/// A missing float key reads as 0, so an unset record time comes back as 0.
	/// </summary>
	public static float GetFloat(string key)
	{
		return PlayerPrefs.GetFloat(key);
	}
	
	/// <summary>
	/// PlayerPrefs returns 0 for a missing int key, and callers rely on that: an unset "Select
	/// music" or artist flag reads as 0.
	/// </summary>
	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}
	
	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key);
	}
	
	public static float GetRecord(string city, int step)
	{
		string str = city + RECORDTIME + step;
		
		return GetFloat (str);
	}
	
	public static int GetGPPoints(string num){
		string str = GPPOINTS + num;
		
		return GetInt (str);
	}
	
	public static int GetCityStars(string city, string num){
		string str = city + STAR + num;
		
		return GetInt (str);
	}
	
	public static int GetStars(string city, int step)
	{
		string str = city + STAR + step;
		
		return GetInt (str);
	}
	
	public static int GetRaceStars(string num)
	{
		string str = STAR + num;
		
		return GetInt (str);
	}
	
	public static int GetArtistID(string num)
	{
		string str = ARTISTID + num;
		
		return GetInt (str);
	}
	
	public static int GetCarID(string num)
	{
		string str = CARID + num;
		
		return GetInt (str);
	}
	
	/// <summary>
	/// GetArtist(1) reads "Artist1", the same key as the ARTIST1 constant.
	/// </summary>
	public static int GetArtist(int num)
	{
		string str = ARTIST + num;
		
		return GetInt (str);
	}
	
	public static int GetCar(int num)
	{
		string str = CAR + num;
		
		return GetInt (str);
	}
	
	public static int GetRentedArtist(int artistId)
	{
		string str = RENTEDARTIST + artistId;
		
		return GetInt (str);
	}

	public static int GetRentedCar(int carId)
	{
		string str = RENTEDCAR + carId;
		
		return GetInt (str);
	}
}
