// Stand-in for the Unity engine (UnityEngine): plain replacement so the game's scripts run without Unity.
// Host: what the program standing in for the engine calls (frames, input, scene building, contacts),
// and Engine: the frame loop, destruction, Instantiate, and calls by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<string> SceneBuilder;
		public static bool Quitting { get; internal set; }
		public static List<KeyValuePair<Rect, string>> Labels = new List<KeyValuePair<Rect, string>>();
		public static List<KeyValuePair<Rect, Texture>> Draws = new List<KeyValuePair<Rect, Texture>>();
		public static List<string> Sounds = new List<string>();

		internal static string prefsFile;
		public static string PrefsFile { get { return PlayerPrefs.File; } set { prefsFile = value; PlayerPrefs.Reload(); } }

		public static Vector3 MousePosition { get { return Input.mousePosition; } set { Input.mouse = value; } }
		public static void SetButton(int button, bool held) { Input.want[button] = held; }
		public static void PressKey(string name) { Input.nextKeys.Add(name); }
		public static void SetAxis(string axis, float value) { Input.nextAxes[axis] = value; }
		public static void SetScreen(int w, int h) { Screen.width = w; Screen.height = h; }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name); }

		public static void Frame() { Engine.Frame(); }
		public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
		public static void Reset() { Engine.Reset(); }

		public static void Touch(GameObject a, GameObject b, string phase)
		{
			string s = phase == "enter" ? "Enter" : phase == "stay" ? "Stay" : "Exit";
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger)) {
				Engine.Send(a, "OnTrigger" + s, true, cb);
				Engine.Send(b, "OnTrigger" + s, true, ca);
			} else {
				Engine.Send(a, "OnCollision" + s, true, new Collision(b));
				Engine.Send(b, "OnCollision" + s, true, new Collision(a));
			}
		}
	}

	internal static class Engine
	{
		internal class Timer { public MonoBehaviour target; public string method; public Object obj; public float left; public int frame; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> invokes = new List<Timer>();
		static List<Timer> delayed = new List<Timer>();
		static List<Object> pending = new List<Object>();
		static bool inFrame, quitSent;
		static string pendingLevel;
		static double fixedAcc;
		static int frameCount;
		internal static int FrameCount { get { return frameCount; } }
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// ---- the frame ----
		internal static void Frame()
		{
			inFrame = true;
			frameCount++;
			Input.NextFrame();
			// Each frame counts as exactly 1/60 s of game time, so deltaTime is 1/60 times
			// timeScale and realtimeSinceStartup grows by 1/60 per call; in Unity both follow the
			// real clock.
			float dt = 1f / 60f * Time.timeScale;
			Time.deltaTime = dt;
			Time.realtimeSinceStartup += 1f / 60f;

			foreach (MonoBehaviour mb in Live())
				if (mb.enabled && !mb.started && Runs(mb, false)) { mb.started = true; Call(mb, "Start"); }

			fixedAcc += dt;
			while (Time.fixedDeltaTime > 0 && fixedAcc >= Time.fixedDeltaTime - 1e-6) {
				fixedAcc -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.activeInHierarchy)
						foreach (Component c in go.components.ToArray())
							if (c is Rigidbody rb) rb.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;

			Each("Update");

			foreach (Timer t in invokes.ToArray()) {
				if (t.frame != frameCount) t.left -= dt;
				if (t.left <= 0) { invokes.Remove(t); if (!t.target.destroyed) Call(t.target, t.method); }
			}
			foreach (Timer t in delayed.ToArray()) {
				if (t.frame != frameCount) t.left -= dt;
				if (t.left <= 0) { delayed.Remove(t); pending.Add(t.obj); }
			}

			Each("LateUpdate");

			Host.Labels.Clear();
			Host.Draws.Clear();
			// OnGUI runs once per frame with a Repaint event only, whereas Unity calls it several
			// times per frame, for layout and for each input event as well.
			Event.current = new Event { type = EventType.Repaint };
			foreach (MonoBehaviour mb in Live().Where(m => Find(m.GetType(), "OnGUI", 0) != null).OrderByDescending(m => m.guiDepth).ToList()) {
				if (!Runs(mb, true)) continue;
				GUI.depth = mb.guiDepth;
				GUI.color = Color.white;
				GUI.matrix = Matrix4x4.identity;
				Call(mb, "OnGUI");
				mb.guiDepth = GUI.depth;
			}

			if (Host.Quitting) SendQuit();
			Flush();
			inFrame = false;
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		static bool Runs(MonoBehaviour mb, bool needStarted)
		{
			return !mb.destroyed && mb.enabled && (mb.started || !needStarted) && mb.gameObject.activeInHierarchy;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour mb in Live())
				if (Runs(mb, true)) Call(mb, method);
		}

		// ---- lifecycle and messages, found by name at any access level ----
		static MethodInfo Find(Type type, string name, int args)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name, args), out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			methods[(type, name, args)] = m;
			return m;
		}

		static void Run(MethodInfo m, MonoBehaviour target, object[] args)
		{
			try {
				m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				// Unity logs an exception from a script and goes on.
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, 0);
			if (m != null) Run(m, mb, null);
		}

		/// <summary>
		/// A message that no behaviour on the object handles is dropped without a word; Unity's
		/// SendMessage by default logs an error when it finds no receiver.
		/// </summary>
		internal static void Send(GameObject go, string name, bool hasArg, object arg)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				Type t = mb.GetType();
				MethodInfo m = hasArg ? Find(t, name, 1) ?? Find(t, name, 0) : Find(t, name, 0) ?? Find(t, name, 1);
				if (m != null) Run(m, mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken) return;
			mb.awoken = true;
			// Only Awake is called; Unity follows it with OnEnable, a message this stub never
			// sends.
			Call(mb, "Awake");
		}

		internal static void AwakeTree(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static Component NewComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour) Fill(c, type, 0);
			return c;
		}

		// ---- destruction and levels ----
		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj == null) return;
			if (t > 0) delayed.Add(new Timer { obj = obj, left = t, frame = frameCount });
			else pending.Add(obj);
		}

		static void Flush()
		{
			while (pending.Count > 0) {
				Object[] list = pending.ToArray();
				pending.Clear();
				foreach (Object o in list) Kill(o);
			}
		}

		/// <summary>
		/// Destroyed objects and components get no OnDisable or OnDestroy call here, unlike Unity,
		/// which sends both to the behaviours being destroyed.
		/// </summary>
		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
				go.transform.parent = null;
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
			} else if (o is Component c) {
				// Destroying a Transform is silently ignored here, where Unity refuses it with an
				// error message.
				if (c is Transform) return;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			} else o.destroyed = true;
		}

		internal static void LoadLevel(string name)
		{
			if (inFrame) pendingLevel = name;
			else Load(name);
		}

		static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.Root().gameObject.keep) Kill(go);
			invokes.RemoveAll(t => t.target.destroyed);
			Application.loadedLevelName = name;
			if (Host.SceneBuilder != null) Host.SceneBuilder(name);
			Flush();
		}

		/// <summary>
		/// A Unity player closes on Quit; here it only sets Host.Quitting and sends
		/// OnApplicationQuit and saves prefs once, either at once or at the end of the current
		/// frame, and later Host.Frame calls still run the loop.
		/// </summary>
		internal static void Quit()
		{
			Host.Quitting = true;
			if (!inFrame) SendQuit();
		}

		static void SendQuit()
		{
			if (quitSent) return;
			quitSent = true;
			foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects)
				foreach (Component c in go.components) c.destroyed = go.destroyed = true;
			objects.Clear();
			invokes.Clear();
			delayed.Clear();
			pending.Clear();
			pendingLevel = null;
			inFrame = quitSent = false;
			fixedAcc = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Time.fixedDeltaTime = 0.02f;
			Time.realtimeSinceStartup = 0;
			Input.Reset();
			Host.Labels.Clear();
			Host.Draws.Clear();
			Host.Sounds.Clear();
			Host.Quitting = false;
			Application.loadedLevelName = "";
			Application.targetFrameRate = -1;
			Host.SetScreen(1280, 720);
			Cursor.lockState = CursorLockMode.None;
			GUI.depth = 0;
			GUI.color = Color.white;
			GUI.matrix = Matrix4x4.identity;
			// The fixed seed of 0 gives the same random sequence after every Reset, while Unity
			// seeds its generator differently at startup.
			Random.rng = new System.Random(0);
			PlayerPrefs.Reload();
		}

		// ---- Instantiate: copy the object tree and the components' serialized fields ----
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(src, map, null);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> e in map.ToList())
				if (e.Key is Component c && !(c is Transform)) CopyFields(c, (Component)e.Value, map);
			AwakeTree(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, Transform parent)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.m_active = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.position = src.transform.position;
			go.transform.rotation = src.transform.rotation;
			go.transform.localScale = src.transform.localScale;
			go.transform.parent = parent;
			foreach (Component c in src.components)
				if (!(c is Transform)) {
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.gameObject = go;
					go.components.Add(n);
					map[c] = n;
				}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, map, go.transform);
			return go;
		}

		static readonly Assembly stub = typeof(Object).Assembly;

		/// <summary>
		/// Unlike Unity, private fields marked with SerializeField are not taken here: only public
		/// fields of serializable types, or every field for the stub's own components.
		/// </summary>
		static IEnumerable<FieldInfo> Fields(Type type, Type stop, bool all)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (all || (f.IsPublic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType))) yield return f;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
			bool all = src.GetType().Assembly == stub;
			foreach (FieldInfo f in Fields(src.GetType(), all ? typeof(Component) : typeof(MonoBehaviour), all))
				f.SetValue(dst, Copy(f.GetValue(src), map, 0));
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t)) return false;
			return !t.IsAbstract && (t.Assembly == stub || t.IsDefined(typeof(SerializableAttribute), false));
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Array a) {
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth), i);
				return n;
			}
			if (v is IList l) {
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in l) n.Add(Copy(x, map, depth));
				return n;
			}
			if (depth > 7) return null;
			object c = New(t);
			foreach (FieldInfo f in Fields(t, null, false)) f.SetValue(c, Copy(f.GetValue(v), map, depth + 1));
			return c;
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		// Unity's serializer leaves no serialized field null: strings, arrays, lists and serializable classes are made empty.
		static void Fill(object obj, Type type, int depth)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in Fields(type, typeof(MonoBehaviour), false)) {
				Type t = f.FieldType;
				if (f.GetValue(obj) != null || typeof(Object).IsAssignableFrom(t)) continue;
				object v;
				if (t == typeof(string)) v = "";
				else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.IsValueType) continue;
				else { v = New(t); if (!(v is IList)) Fill(v, t, depth + 1); }
				f.SetValue(obj, v);
			}
		}
	}
}
