// Stand-in for the Unity engine's player loop: the live scene, the lifecycle messages, coroutines,
// Invoke, deferred Destroy, Instantiate with references remapped, scene loading and clicks. The host
// program (example/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	/// <summary>Runs the frames of the game: what the Unity player does for the scripts.</summary>
	public static class Engine
	{
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(MonoBehaviour owner, string method, float at, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
		static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static int building;
		static string pendingScene;
		static List<AsyncOperation> pendingLoads = new List<AsyncOperation>();

		/// <summary>The host's scene builders, by scene name.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>Exceptions that scripts threw (logged, as the player would, and kept for tests).</summary>
		public static List<Exception> errors = new List<Exception>();
		/// <summary>The scene that is loaded now.</summary>
		public static string activeScene = "";

		internal static void register(GameObject go)
		{
			go.live = true;
			objects.Add(go);
		}

		internal static IEnumerable<GameObject> liveObjects() { return objects.Where(g => !g.destroyed).ToList(); }

		/// <summary>Runs a builder with Awake and OnEnable held back until it is done.</summary>
		public static void build(Action builder)
		{
			building++;
			try {
				builder();
			} finally {
				building--;
			}
			if (building == 0)
				foreach (GameObject go in liveObjects())
					if (go.transform.parent == null && go.activeInHierarchy)
						activate(go);
		}

		/// <summary>Takes a built object out of the scene: it becomes an asset, as a prefab is.</summary>
		public static void makeAsset(GameObject go)
		{
			go.isAsset = true;
			go.live = false;
			objects.Remove(go);
			foreach (Transform c in go.transform.children)
				makeAsset(c.gameObject);
		}

		/// <summary>Loads the scene now, as LoadScene does at the end of a frame.</summary>
		public static void loadScene(string name)
		{
			foreach (GameObject go in liveObjects())
				if (go.transform.parent == null && !go.keepOnLoad)
					destroyNow(go);
			coroutines.RemoveAll(c => c.owner == null);
			activeScene = name;
			Action builder;
			if (!scenes.TryGetValue(name, out builder))
				throw new ArgumentException("Scene '" + name + "' couldn't be loaded: the host has no builder for it.");
			build(builder);
		}

		internal static void requestScene(string name) { pendingScene = name; }
		internal static void requestScene(AsyncOperation op) { pendingLoads.Add(op); }

		/// <summary>Empties the scene and every kept state, for a new run.</summary>
		public static void reset()
		{
			foreach (GameObject go in liveObjects())
				if (go.transform.parent == null)
					destroyNow(go);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			nextFrameCalls.Clear();
			destroyQueue.Clear();
			pendingScene = null;
			pendingLoads.Clear();
			errors.Clear();
			activeScene = "";
			Time.reset();
			PlayerPrefs.DeleteAll();
			Resources.clearCache();
			Input.reset();
		}

		static Dictionary<FieldInfo, Type> initialObjects;

		/// <summary>
		/// Starts the static state of an assembly's classes over, as a new run of the program would:
		/// a field that first held an object (a list, say) gets a new one of its kind, any other its
		/// default value.
		/// </summary>
		public static void resetStatics(Assembly assembly)
		{
			var fields = assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToList();
			if (initialObjects == null) {
				initialObjects = new Dictionary<FieldInfo, Type>();
				foreach (FieldInfo f in fields) {
					object value = f.GetValue(null);
					if (value != null && !f.FieldType.IsValueType && !(value is Object) && value.GetType().GetConstructor(Type.EmptyTypes) != null)
						initialObjects[f] = value.GetType();
				}
			}
			foreach (FieldInfo f in fields) {
				Type kind;
				f.SetValue(null, initialObjects.TryGetValue(f, out kind) ? Activator.CreateInstance(kind)
					: f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
		}

		// ---- lifecycle ----

		static Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>The nearest method of that name, in the type or a base type, taking at most that many parameters.</summary>
		static MethodInfo method(Type type, string name, int parameters = 0)
		{
			MethodInfo m;
			if (!methodCache.TryGetValue((type, name, parameters), out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= parameters);
				methodCache[(type, name, parameters)] = m;
			}
			return m;
		}

		/// <summary>Calls a script's parameterless method by name; an exception is logged, as the player does.</summary>
		public static object call(Component target, string name)
		{
			MethodInfo m = method(target.GetType(), name);
			if (m == null)
				return null;
			try {
				object result = m.Invoke(target, null);
				// Awake and OnEnable that return an IEnumerator are run as coroutines here, as
				// Start is; in Unity only Start can be a coroutine.
				if (result is IEnumerator e && target is MonoBehaviour mb && (name == "Start" || name == "OnEnable" || name == "Awake"))
					mb.StartCoroutine(e);
				return result;
			} catch (TargetInvocationException ex) {
				fail(ex.InnerException);
				return null;
			}
		}

		/// <summary>Sends a message with one argument (OnTriggerEnter, OnCollisionEnter...) to every script of the object.</summary>
		public static void send(GameObject go, string name, object argument)
		{
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) {
				// Disabled scripts get no message here, unlike Unity, which sends collision and
				// trigger messages to disabled scripts too.
				if (!b.isActiveAndEnabled)
					continue;
				MethodInfo m = method(b.GetType(), name, 1);
				if (m == null)
					continue;
				try {
					m.Invoke(b, m.GetParameters().Length == 1 ? new[] { argument } : null);
				} catch (TargetInvocationException ex) {
					fail(ex.InnerException);
				}
			}
		}

		static void fail(Exception ex)
		{
			errors.Add(ex);
			Debug.LogException(ex);
		}

		internal static void componentAdded(Component c)
		{
			GameObject go = c.gameObject;
			if (go.live && building == 0 && go.activeInHierarchy && c is Behaviour b)
				wake(b);
		}

		static void wake(Behaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				call(b, "Awake");
			}
			if (b.enabled && !b.enableCalled && b.gameObject.activeInHierarchy && !b.destroyed) {
				b.enableCalled = true;
				call(b, "OnEnable");
			}
		}

		static void sleep(Behaviour b)
		{
			if (b.enableCalled) {
				b.enableCalled = false;
				call(b, "OnDisable");
			}
		}

		internal static void activeChanged(GameObject go, bool nowActive)
		{
			if (!go.live || building > 0)
				return;
			if (nowActive)
				activate(go);
			else
				deactivate(go);
		}

		static void activate(GameObject go)
		{
			if (!go.activeInHierarchy || go.destroyed)
				return;
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
				wake(b);
			foreach (Transform c in go.transform.children.ToList())
				activate(c.gameObject);
		}

		static void deactivate(GameObject go)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) {
				sleep(b);
				if (b is MonoBehaviour mb)
					stopCoroutines(c => c.owner == mb);
			}
			foreach (Transform c in go.transform.children.ToList())
				deactivate(c.gameObject);
		}

		internal static void enabledChanged(Behaviour b)
		{
			if (!b.gameObject.live || building > 0 || !b.gameObject.activeInHierarchy)
				return;
			if (b.enabled)
				wake(b);
			else
				sleep(b);
		}

		static bool running(Behaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.live && b.gameObject.activeInHierarchy; }

		static List<Action> nextFrameCalls = new List<Action>();

		/// <summary>Runs the call at the start of the next frame, as an answer from outside the game (a dialog, a network reply) arrives.</summary>
		public static void nextFrame(Action call) { nextFrameCalls.Add(call); }

		/// <summary>Runs one frame: Start where due, FixedUpdate, Update, coroutines, Invoke, LateUpdate, OnGUI, then end-of-frame work.</summary>
		public static void step()
		{
			WWW.pace();
			Time.advance();
			List<Action> calls = nextFrameCalls;
			nextFrameCalls = new List<Action>();
			foreach (Action call in calls)
				guard(call);
			List<MonoBehaviour> all = liveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in all)
				if (!b.started && running(b)) {
					b.started = true;
					call(b, "Start");
				}
			// FixedUpdate runs exactly once a frame here, just before Update, unlike Unity, which
			// runs it zero or more times a frame: as many fixed steps as fit into the time that
			// has passed.
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in all)
					if (b.started && running(b))
						call(b, message);
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && !(c.waitingOn is WaitForEndOfFrame) && ready(c))
					advance(c);
			foreach (var inv in invokes.ToList())
				if (inv.at <= Time.time && invokes.Remove(inv) && inv.owner != null) {
					if (inv.repeat >= 0)
						invokes.Add((inv.owner, inv.method, inv.at + Math.Max(inv.repeat, Time.fixedDeltaTime), inv.repeat));
					call(inv.owner, inv.method);
				}
			GUI.labels.Clear();
			foreach (string message in new[] { "LateUpdate", "OnGUI" })
				foreach (MonoBehaviour b in all)
					if (b.started && running(b))
						call(b, message);
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.waitingOn is WaitForEndOfFrame)
					advance(c);
			coroutines.RemoveAll(c => c.done);
			foreach (var d in destroyQueue.ToList())
				if (d.at <= Time.time && destroyQueue.Remove(d))
					destroyNow(d.obj);
			foreach (AsyncOperation op in pendingLoads.ToList()) {
				if (!op.allowSceneActivation)
					continue;
				pendingLoads.Remove(op);
				loadScene(op.sceneName);
				op.isDone = true;
				op.progress = 1f;
			}
			Input.endFrame();
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				loadScene(name);
			}
		}

		/// <summary>Runs n frames.</summary>
		public static void run(int frames)
		{
			for (int i = 0; i < frames; i++)
				step();
		}

		/// <summary>Runs frames until the given seconds of game time have passed.</summary>
		public static void runSeconds(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 1e-4f)
				step();
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				return null;
			var c = new Coroutine { owner = owner, root = routine };
			c.stack.Push(routine);
			coroutines.Add(c);
			advance(c);
			return c;
		}

		internal static void stopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.Where(c => which(c)))
				c.done = true;
		}

		static bool ready(Coroutine c)
		{
			object w = c.waitingOn;
			// A coroutine waiting on WaitForFixedUpdate resumes in the same pass as one that
			// yielded null, after Update, unlike Unity, which resumes it right after FixedUpdate.
			if (w == null || w is WaitForFixedUpdate)
				return true;
			if (w is WaitForSeconds)
				return Time.time >= c.resumeAt - 1e-4f;
			if (w is Coroutine other)
				return other.done;
			if (w is AsyncOperation op)
				return op.isDone;
			if (w is CustomYieldInstruction y)
				return !y.keepWaiting;
			return true;
		}

		static void advance(Coroutine c)
		{
			try {
				while (c.stack.Count > 0) {
					if (c.owner == null) {
						c.done = true;
						return;
					}
					IEnumerator top = c.stack.Peek();
					if (!top.MoveNext()) {
						c.stack.Pop();
						continue;
					}
					object current = top.Current;
					if (current is IEnumerator nested && !(current is CustomYieldInstruction)) {
						c.stack.Push(nested);
						continue;
					}
					c.waitingOn = current;
					if (current is WaitForSeconds w)
						c.resumeAt = Time.time + w.seconds;
					return;
				}
			} catch (Exception ex) {
				fail(ex);
			}
			c.done = true;
		}

		internal static void invoke(MonoBehaviour owner, string name, float delay, float repeat) { invokes.Add((owner, name, Time.time + delay, repeat)); }
		internal static void cancelInvoke(MonoBehaviour owner, string name) { invokes.RemoveAll(i => i.owner == owner && (name == null || i.method == name)); }
		internal static bool isInvoking(MonoBehaviour owner, string name) { return invokes.Any(i => i.owner == owner && i.method == name); }

		// ---- destroy ----

		internal static void scheduleDestroy(Object obj, float delay) { destroyQueue.Add((obj, Time.time + delay)); }

		internal static void destroyNow(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToList())
					destroyNow(child.gameObject);
				foreach (Component c in go.components.ToList())
					destroyComponent(c);
				go.transform.parentTransform?.children.Remove(go.transform);
				go.transform.parentTransform = null;
				go.destroyed = true;
				objects.Remove(go);
			} else if (obj is Transform t) {
				destroyNow(t.gameObject);
			} else if (obj is Component comp) {
				destroyComponent(comp);
				comp.gameObject.components.Remove(comp);
			} else {
				obj.destroyed = true;
			}
		}

		static void destroyComponent(Component c)
		{
			if (c is Behaviour b && c.gameObject.live) {
				sleep(b);
				if (b.awoken)
					call(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		// ---- find ----

		internal static GameObject find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in liveObjects())
				if (go.name == parts[0] && go.activeInHierarchy && (name[0] != '/' || go.transform.parent == null)) {
					if (parts.Length == 1)
						return go;
					Transform t = go.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy)
						return t.gameObject;
				}
			return null;
		}

		internal static IEnumerable<Object> findObjectsOfType(Type type)
		{
			foreach (GameObject go in liveObjects())
				if (go.activeInHierarchy) {
					if (type.IsInstanceOfType(go))
						yield return go;
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled))
							yield return c;
				}
		}

		// ---- instantiate ----

		internal static Component create(Type type)
		{
			if (type.GetConstructor(AnyInstance, null, Type.EmptyTypes, null) != null)
				return (Component)Activator.CreateInstance(type, true);
			// A script whose only constructor takes arguments is made as Unity makes it: the
			// engine's base classes are set up, the script's own fields come from the inspector.
			object component = RuntimeHelpers.GetUninitializedObject(type);
			Type engineBase = type;
			while (!engineType(engineBase))
				engineBase = engineBase.BaseType;
			engineBase.GetConstructor(AnyInstance, null, Type.EmptyTypes, null).Invoke(component, null);
			return (Component)component;
		}

		internal static Object instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = cloneTree(source, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform))
					copyFields(from, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			if (parent != null) {
				copy.transform.SetParent(parent, false);
				if (worldSpace) {
					copy.transform.position = source.transform.position;
					copy.transform.rotation = source.transform.rotation;
				}
			}
			if (position.HasValue) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			foreach (GameObject go in map.Values.OfType<GameObject>())
				register(go);
			if (building == 0 && copy.activeInHierarchy)
				activate(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
			copy.activeFlag = source.activeFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform)) {
					Component n = create(c.GetType());
					n.attach(copy);
					map[c] = n;
				}
			foreach (Transform child in source.transform.children) {
				GameObject cc = cloneTree(child.gameObject, map);
				cc.transform.parentTransform = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}

		static bool engineType(Type t) { return t.Assembly == typeof(Engine).Assembly; }

		static void copyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly)
						continue;
					// Every field declared in an engine-assembly type is copied whatever its
					// attributes, delegates included, and copyValue rebinds their targets into the
					// clone. Unity clones only serialized data, so listeners added at runtime are
					// not carried over to the copy there.
					bool serialized = engineType(t) || f.IsPublic || f.IsDefined(typeof(SerializeField));
					if (serialized && (engineType(t) || serializable(f.FieldType)))
						f.SetValue(to, copyValue(f.GetValue(from), map));
				}
		}

		static bool serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return serializable(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object copyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			if (v is Object o) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (v is Array a) {
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					n.SetValue(copyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList list && v.GetType().IsGenericType) {
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list)
					n.Add(copyValue(item, map));
				return n;
			}
			if (v is Delegate d) {
				Delegate result = null;
				foreach (Delegate part in d.GetInvocationList()) {
					Object target;
					Delegate rebound = part;
					if (part.Target is Object t && map.TryGetValue(t, out target))
						rebound = Delegate.CreateDelegate(part.GetType(), target, part.Method);
					else if (part.Target != null && part.Target.GetType().Name.StartsWith("<>c__DisplayClass"))
						rebound = Delegate.CreateDelegate(part.GetType(), copyObject(part.Target, map), part.Method);
					result = Delegate.Combine(result, rebound);
				}
				return result;
			}
			if (v.GetType().IsSerializable && v.GetType().Assembly != typeof(object).Assembly)
				return copyObject(v, map);
			return v;
		}

		/// <summary>A copy of a plain object (a serializable class, or the captures of a listener) with references remapped.</summary>
		static object copyObject(object v, Dictionary<Object, Object> map)
		{
			object n = RuntimeHelpers.GetUninitializedObject(v.GetType());
			for (Type t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
					f.SetValue(n, copyValue(f.GetValue(v), map));
			return n;
		}

		// ---- input from the host ----

		/// <summary>A tap on the object, as a touch: its EventTrigger's PointerEnter, PointerDown, PointerUp and PointerClick entries, then its Button, then PointerExit as the finger lifts; OnMouseDown when it has a collider. A graphic shown over it takes the tap instead.</summary>
		public static bool click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy)
				return false;
			go = findObjectsOfType(typeof(Graphic)).Cast<Graphic>().FirstOrDefault(g => g.liesOver.Contains(go))?.gameObject ?? go;
			pointer(go, EventTriggerType.PointerEnter);
			pointer(go, EventTriggerType.PointerDown);
			pointer(go, EventTriggerType.PointerUp);
			List<Button> buttons = go.GetComponents<Button>().Where(b => b.isActiveAndEnabled && b.interactable).ToList();
			pointer(go, EventTriggerType.PointerClick);
			foreach (Button button in buttons)
				guard(() => button.onClick.Invoke());
			pointer(go, EventTriggerType.PointerExit);
			if (go.GetComponent<Collider>() != null)
				send(go, "OnMouseDown", null);
			return true;
		}

		/// <summary>One pointer event on the object: the EventTrigger entries of that type.</summary>
		public static void pointer(GameObject go, EventTriggerType type)
		{
			var data = new PointerEventData(EventSystem.current);
			foreach (EventTrigger trigger in go.GetComponents<EventTrigger>())
				if (trigger.isActiveAndEnabled)
					foreach (EventTrigger.Entry entry in trigger.triggers.ToList())
						if (entry.eventID == type)
							guard(() => entry.callback.Invoke(data));
		}

		static void guard(Action a)
		{
			try {
				a();
			} catch (Exception ex) {
				fail(ex);
			}
		}
	}
}
