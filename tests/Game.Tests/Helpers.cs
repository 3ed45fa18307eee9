using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests do as a player: clicks on paths, frames, and what is shown.</summary>
static class Play
{
	/// <summary>Clicks the active object at path, then runs a frame; fails if nothing is there.</summary>
	public static void click(string path)
	{
		Assert.True(Engine.click(GameObject.Find(path)), "no active object at " + path);
		Engine.step();
	}

	/// <summary>Names of the active screens under Controll.</summary>
	public static string[] screens()
	{
		return GameObject.Find("Controll").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
	}

	/// <summary>Runs frames until done holds, for at most the given seconds of game time; fails if it never does.</summary>
	public static void runUntil(System.Func<bool> done, float seconds = 10f)
	{
		for (int i = 0; i < seconds / Time.fixedDeltaTime && !done(); i++)
			Engine.step();
		Assert.True(done());
	}

	/// <summary>The text of the Text at path.</summary>
	public static string text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }
	/// <summary>Whether an active object is at path.</summary>
	public static bool shown(string path) { return GameObject.Find(path) != null; }

	public static RaceScriptNew race() { return GameObject.FindGameObjectWithTag("Race").GetComponent<RaceScriptNew>(); }
	public static Transform player() { return race().getCars()[0]; }
	public static Collider checkpoint(int i) { return GameObject.Find("Cenario/Essentials/Checkpoints/Checkpoint" + i).GetComponent<Collider>(); }

	/// <summary>Loads a New York race as a player reaches it from the menus, through the loading scene.</summary>
	public static void startRace(int gameMode, int difficult, string scene = RacesConstantsScript.SCENEBUILDING)
	{
		PPC.SetInt("Game Mode", gameMode);
		PPC.SetInt("Selected Car", 8);
		PPC.SetInt("Selected Artist", 3);
		PPC.SetInt("Difficult", difficult);
		PPC.SetString("Scene Selection", scene);
		Engine.loadScene("SceneLoading");
		Engine.run(4);
	}

	/// <summary>Puts a car on a checkpoint, where the host's physics sends it the trigger.</summary>
	public static void driveThrough(int i, Transform car = null)
	{
		(car ?? player()).position = checkpoint(i).transform.position;
		Engine.step();
	}

	/// <summary>Drives a car through every lap of the race and over the line once more: its race ends.</summary>
	public static void driveToTheFinish(Transform car = null)
	{
		int laps = race().GetComponent<RacesConstantsScript>().getTotalLaps();
		for (int lap = 0; lap < laps; lap++)
			for (int i = 0; i < RaceScenes.Checkpoints; i++)
				driveThrough(i, car);
		driveThrough(0, car);
	}
}
