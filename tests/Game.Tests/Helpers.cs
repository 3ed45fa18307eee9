using System.Linq;
using UnityEngine;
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
}
