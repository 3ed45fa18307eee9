// Stand-in for Unity's rendering settings and renderers: plain state, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class ParticleSystemRenderer : Renderer { }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	/// <summary>The quality level and the settings that follow it.</summary>
	public static class QualitySettings
	{
		static int level = 2;
		public static int masterTextureLimit;
		public static int vSyncCount = 1;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Host";
		public static string operatingSystem = System.Environment.OSVersion.ToString();
		public static int systemMemorySize = 4096;
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Immediate-mode labels: the texts drawn this frame, by the OnGUI calls.</summary>
	public static class GUI
	{
		public static List<string> labels = new List<string>();
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>The iOS Game Center platform; the game only names its namespace.</summary>
	public class GameCenterPlatform { }
}
