// Stand-in for Unity Ads: no ad is ready unless a test's own call makes one ready with the result
// it will end in; Show then calls the callback with that result.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();
		/// <summary>The placements shown, oldest first.</summary>
		public static List<string> shown = new List<string>();

		/// <summary>Makes the placement's next ad ready; showing it ends in result.</summary>
		public static void makeReady(string placementId, ShowResult result) { ready[placementId] = result; }
		public static void reset() { ready.Clear(); shown.Clear(); }

		public static bool IsReady(string placementId) { return ready.ContainsKey(placementId); }
		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result;
			if (!ready.TryGetValue(placementId, out result))
				result = ShowResult.Failed;
			else
				shown.Add(placementId);
			ready.Remove(placementId);
			options?.resultCallback?.Invoke(result);
		}
	}
}
