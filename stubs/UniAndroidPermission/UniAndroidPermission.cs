// Stand-in for the UniAndroidPermission plugin: a permission request is printed, as the system dialog
// shows it, and stays open until the player answers it (the host's typed `allow`, `deny` or
// `deny never`, or a test's call to answer), which runs the plugin's allow or deny callback. After
// "never ask again" the system denies each later request of that permission at once, with no dialog.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidPermission { WRITE_EXTERNAL_STORAGE, READ_EXTERNAL_STORAGE, CAMERA, RECORD_AUDIO }

public static class UniAndroidPermission
{
	/// <summary>The permissions asked for, oldest first, and those granted.</summary>
	public static List<AndroidPermission> requests = new List<AndroidPermission>();
	public static HashSet<AndroidPermission> granted = new HashSet<AndroidPermission>();
	static List<(AndroidPermission permission, Action onAllow, Action onDeny, Action onNever)> open = new List<(AndroidPermission, Action, Action, Action)>();
	static HashSet<AndroidPermission> neverAsk = new HashSet<AndroidPermission>();

	public static void reset() { requests.Clear(); granted.Clear(); open.Clear(); neverAsk.Clear(); }

	public static void RequestPermission(AndroidPermission permission, Action onAllow, Action onDeny, Action onDenyAndNeverAskAgain)
	{
		requests.Add(permission);
		if (neverAsk.Contains(permission)) {
			Engine.nextFrame(() => onDenyAndNeverAskAgain?.Invoke());
			return;
		}
		open.Add((permission, onAllow, onDeny, onDenyAndNeverAskAgain));
		Debug.Log("Permission request: allow access to " + permission + "? (allow / deny)");
	}

	/// <summary>The player answers the oldest open request, a denial with never ask again when neverAskAgain; false when none is open.</summary>
	public static bool answer(bool allow, bool neverAskAgain = false)
	{
		if (open.Count == 0)
			return false;
		var request = open[0];
		open.RemoveAt(0);
		if (allow)
			granted.Add(request.permission);
		else if (neverAskAgain)
			neverAsk.Add(request.permission);
		(allow ? request.onAllow : neverAskAgain ? request.onNever : request.onDeny)?.Invoke();
		return true;
	}
}
