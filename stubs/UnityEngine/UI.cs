// Stand-in for Unity's UnityEvent, EventSystems and UI components (Text, RawImage, Image, Button,
// Slider, InputField, CanvasRenderer) and the plain assets they show (Texture, Sprite).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>A list of listeners, called in the order they were added.</summary>
	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current;
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position;
	}

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, Select, Deselect, Move, BeginDrag, EndDrag, Submit, Cancel }

	/// <summary>Entries run by the host's clicks: PointerDown, PointerUp, PointerClick.</summary>
	public class EventTrigger : Behaviour
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();
	}
}

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}
	public enum TextureFormat { RGB24, RGBA32, ARGB32 }

	/// <summary>The texture that reads go to; what a camera renders is not drawn here, so it holds black pixels.</summary>
	public class RenderTexture : Texture
	{
		public static RenderTexture active;
	}

	public class Texture2D : Texture
	{
		byte[] rgb;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGB24, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; rgb = new byte[width * height * 3]; }
		/// <summary>Copies pixels from the active render texture, which are black.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { System.Array.Clear(rgb, 0, rgb.Length); }
		public void Apply() { }
		/// <summary>The pixels as a PNG file: 8-bit RGB, one zlib stream of unfiltered rows.</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new System.IO.MemoryStream();
			for (int y = 0; y < height; y++) {
				raw.WriteByte(0);
				raw.Write(rgb, y * width * 3, width * 3);
			}
			var zipped = new System.IO.MemoryStream();
			using (var z = new System.IO.Compression.ZLibStream(zipped, System.IO.Compression.CompressionLevel.Fastest, true))
				raw.WriteTo(z);
			var png = new System.IO.MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			bigEndian(header, 0, (uint)width);
			bigEndian(header, 4, (uint)height);
			header[8] = 8;
			header[9] = 2;
			chunk(png, "IHDR", header);
			chunk(png, "IDAT", zipped.ToArray());
			chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void bigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void chunk(System.IO.Stream png, string type, byte[] data)
		{
			byte[] head = new byte[8];
			bigEndian(head, 0, (uint)data.Length);
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			uint crc = 0xffffffff;
			foreach (byte b in new System.ArraySegment<byte>(head, 4, 4).Concat(data)) {
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc >> 1) ^ (0xedb88320u & (uint)-(int)(crc & 1));
			}
			byte[] tail = new byte[4];
			bigEndian(tail, 0, ~crc);
			png.Write(head, 0, 8);
			png.Write(data, 0, data.Length);
			png.Write(tail, 0, 4);
		}
	}
	public class Sprite : Object { }
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
	}

	/// <summary>A shader, known by name only.</summary>
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
		public float fieldOfView = 60f;
	}

	/// <summary>The alpha a UI element is drawn with.</summary>
	public class CanvasRenderer : Component
	{
		float alpha = 1f;
		public float GetAlpha() { return alpha; }
		public void SetAlpha(float value) { alpha = value; }
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}
}

namespace UnityEngine.UI
{
	/// <summary>A drawn UI element: color, and a fade that completes at once.</summary>
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public Material material;
		/// <summary>The objects this graphic is drawn over in its canvas (the stand-in has no layout): while it is shown, a tap on them reaches it, as the raycaster gives a tap to the topmost graphic.</summary>
		public List<GameObject> liesOver = new List<GameObject>();
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			color.a = alpha;
			gameObject.GetComponent<CanvasRenderer>()?.SetAlpha(alpha);
		}
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	/// <summary>Setting value clamps it and fires onValueChanged when it changes.</summary>
	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue = 0f, maxValue = 1f;
		public bool wholeNumbers;
		[SerializeField] float current;

		public float value
		{
			get { return current; }
			set
			{
				float v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
				if (v == current)
					return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Selectable
	{
		public string text = "";
	}
}
