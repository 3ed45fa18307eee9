// Stand-in for the UniAndroidPermission plugin: a permission request is answered on a later frame,
// as the system dialog would answer it; granted unless a test's own call denies it.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidPermission { WRITE_EXTERNAL_STORAGE, READ_EXTERNAL_STORAGE, CAMERA, RECORD_AUDIO }

public static class UniAndroidPermission
{
	/// <summary>How many of the next requests the player denies.</summary>
	public static int denials;
	/// <summary>The permissions asked for, oldest first, and those granted.</summary>
	public static List<AndroidPermission> requests = new List<AndroidPermission>();
	public static HashSet<AndroidPermission> granted = new HashSet<AndroidPermission>();

	public static void reset() { denials = 0; requests.Clear(); granted.Clear(); }

	public static void RequestPermission(AndroidPermission permission, Action onAllow, Action onDeny, Action onDenyAndNeverAskAgain)
	{
		requests.Add(permission);
		bool deny = denials > 0;
		if (deny)
			denials--;
		Engine.nextFrame(() => {
			if (deny) {
				onDeny?.Invoke();
			} else {
				granted.Add(permission);
				onAllow?.Invoke();
			}
		});
	}
}
