// The host's console: starts the game and reads typed commands standing for touches and keys.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Starts the game, then runs one command a line from standard input.</summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Not a fresh start, so saved files stay in the shared temp "game" folder between runs;
		// the scene is the first argument, or "SceneStart" without one.
		Host.start(false, args.Length > 0 ? args[0] : "SceneStart");
		Console.WriteLine("Commands: click PATH, key KEY, hold KEY, release KEY, swipe left|right, type PATH TEXT, slide PATH VALUE, allow, deny [never], frames N, show PATH, prefs KEY, quit");
		string line;
		// The loop ends at end of input or at a line that trims to "quit".
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			run(line.Trim());
		Application.Quit();
	}

	/// <summary>Runs one typed command.</summary>
	public static void run(string line)
	{
		// Splitting into at most two parts keeps the rest of the line, spaces included, as one
		// argument: "type Path Hello world" types "Hello world".
		string[] parts = line.Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1] : "";
		switch (parts[0]) {
		case "click":
			if (!Engine.click(GameObject.Find(arg)))
				Console.WriteLine("no active object at " + arg);
			// A frame runs even when nothing was clicked.
			Engine.step();
			break;
		case "key":
			// An unknown key name makes Enum.Parse throw out of run; Main does not catch it, so
			// the program ends.
			Input.press((KeyCode)Enum.Parse(typeof(KeyCode), arg));
			Engine.run(2);
			break;
		case "hold":
			Input.hold((KeyCode)Enum.Parse(typeof(KeyCode), arg));
			Engine.step();
			break;
		case "release":
			Input.release((KeyCode)Enum.Parse(typeof(KeyCode), arg));
			Engine.step();
			break;
		case "swipe":
			Host.swipe(arg == "left");
			break;
		case "type":
		case "slide":
			// target[0] is the object path and target[1], when present, the text or value; "type
			// Path" alone clears the field, and slide parses with the invariant culture so "0.5"
			// reads the same under any locale.
			string[] target = arg.Split(new[] { ' ' }, 2);
			GameObject go = GameObject.Find(target[0]);
			if (go == null)
				Console.WriteLine("no active object at " + target[0]);
			else if (parts[0] == "type")
				go.GetComponent<InputField>().text = target.Length > 1 ? target[1] : "";
			else
				go.GetComponent<Slider>().value = float.Parse(target[1], System.Globalization.CultureInfo.InvariantCulture);
			Engine.step();
			break;
		case "allow":
		case "deny":
			// The second flag is set when the argument is "never", as in "deny never".
			if (!UniAndroidPermission.answer(parts[0] == "allow", arg == "never"))
				Console.WriteLine("no permission request is open");
			Engine.step();
			break;
		case "frames":
			Engine.run(int.Parse(arg));
			break;
		case "show":
			show(arg);
			break;
		case "prefs":
			// Prints "(none)" when no value is stored under the key.
			Console.WriteLine(arg + " = " + (PlayerPrefs.get(arg) ?? "(none)"));
			break;
		// A blank line, after trimming, does nothing and runs no frame.
		case "":
			break;
		default:
			Console.WriteLine("unknown command: " + parts[0]);
			break;
		}
	}

	static void show(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null) {
			Console.WriteLine("no active object at " + path);
			return;
		}
		// Rotation and scale are printed only when they differ from zero and one; then comes every
		// Text under the object, by name.
		Console.WriteLine(path + " (active) at " + go.transform.position + (go.transform.eulerAngles == Vector3.zero ? "" : " rotation " + go.transform.eulerAngles) + (go.transform.localScale == Vector3.one ? "" : " scale " + go.transform.localScale)
			+ string.Concat(go.GetComponentsInChildren<Text>().Select(t => "\n  text " + t.name + ": " + t.text)));
		foreach (AudioSource a in go.GetComponentsInChildren<AudioSource>())
			Console.WriteLine("  audio " + a.name + ": " + (a.clip == null ? "no clip" : a.clip.name) + (a.isPlaying ? ", playing" : ", stopped") + ", volume " + a.volume);
		foreach (Slider s in go.GetComponentsInChildren<Slider>())
			Console.WriteLine("  slider " + s.name + ": " + s.value);
		foreach (Image i in go.GetComponentsInChildren<Image>())
			Console.WriteLine("  fill " + i.name + ": " + i.fillAmount);
		// These labels come from GUI.labels, not from the object shown, so they print for any
		// path.
		foreach (string label in GUI.labels)
			Console.WriteLine("  label: " + label);
		// Iterating a Transform visits only direct children; inactive ones are still listed,
		// marked as such.
		foreach (Transform child in go.transform)
			Console.WriteLine("  child " + child.name + (child.gameObject.activeSelf ? "" : " (inactive)"));
	}
}
