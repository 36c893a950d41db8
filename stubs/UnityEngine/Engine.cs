// The host side of the Unity engine stand-in: written for this build, not part of Unity's API.
// It keeps the scene's objects, runs the lifecycle messages, Invoke and coroutines, and offers a
// host (a start program or a test) the calls Unity's player would make: run frames, pause, make
// a prefab asset, register resources and Java classes, and set the input of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Pending
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Time;
			public float Repeat;
		}

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Pending> s_Invokes = new List<Pending>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static GameObject s_MouseTarget;

		/// <summary>Resources.Load answers from here: a path and the asset registered under it.</summary>
		public static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();

		/// <summary>Errors and exceptions logged by the game's code, as Unity's console would show them.</summary>
		public static readonly List<string> Errors = new List<string>();

		/// <summary>Set by Application.Quit; ends Run.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Clears the scene, the time, the input and the host's registrations, and drops
		/// PlayerPrefs read so far, so that the next use reads the file again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_Invokes.Clear();
			s_Coroutines.Clear();
			s_Destroys.Clear();
			Resources.Clear();
			Errors.Clear();
			AndroidJavaClass.s_Registered.Clear();
			Application.OpenedURLs.Clear();
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Unload();
			Application.s_LoadedLevelName = "";
			Application.s_PendingLoad = null;
			s_MouseTarget = null;
		}

		/// <summary>A GameObject that is an asset, as a prefab is: not in the scene, so its components
		/// neither wake nor update. Instantiate makes live copies of it.</summary>
		public static GameObject Prefab(string name)
		{
			return new GameObject(name, true);
		}

		/// <summary>Runs frames of dt seconds until Application.Quit or the count is reached.</summary>
		public static void Run(int frames, float dt = 1f / 30f)
		{
			for (int i = 0; i < frames && !QuitRequested; i++)
				Frame(dt);
		}

		/// <summary>Runs frames until the condition holds; false if it did not within maxFrames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 1000, float dt = 1f / 30f)
		{
			for (int i = 0; i < maxFrames && !QuitRequested; i++)
			{
				if (condition())
					return true;
				Frame(dt);
			}
			return condition();
		}

		/// <summary>Sends OnApplicationPause to every active script, as the player does when the app
		/// goes to the background or comes back.</summary>
		public static void Pause(bool paused)
		{
			// Only OnApplicationPause is sent, whereas Unity's player also sends
			// OnApplicationFocus when the app loses or regains focus.
			Broadcast("OnApplicationPause", paused);
		}

		/// <summary>Sends a collision or trigger message (OnTriggerEnter2D, OnCollisionEnter2D, …) to
		/// the scripts of a GameObject, as the physics engine would.</summary>
		public static void Touch(GameObject target, string message, object other)
		{
			Message(target, message, other);
		}

		public static void SetMouse(Vector3 position, bool held)
		{
			Input.SetMouse(position, held);
		}

		public static void SetTouches(params Touch[] touches)
		{
			Input.SetTouches(touches);
		}

		public static void PressKey(KeyCode key)
		{
			Input.s_KeysDown.Add(key);
		}

		public static void SetAxis(string axis, float value)
		{
			Input.s_Axes[axis] = value;
		}

		public static void SetAcceleration(Vector3 acceleration)
		{
			Input.s_Acceleration = acceleration;
		}

		public static void Frame(float dt = 1f / 30f)
		{
			Time.Advance(dt);
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
				if (Alive(mb) && !mb.m_Started && mb.isActiveAndEnabled)
				{
					mb.m_Started = true;
					Run(mb, "Start", null);
				}
			// FixedUpdate runs at most once per frame here, when Time's fixed-step flag is set,
			// whereas Unity may run it several times in one frame, or not at all.
			foreach (MonoBehaviour mb in live)
				if (Alive(mb) && mb.m_Started && mb.isActiveAndEnabled && Time.s_FixedStep)
					Call(mb, "FixedUpdate");
			MouseMessages();
			foreach (MonoBehaviour mb in live)
				if (Alive(mb) && mb.m_Started && mb.isActiveAndEnabled)
					Call(mb, "Update");
			RunInvokes();
			StepCoroutines(false);
			foreach (MonoBehaviour mb in live)
				if (Alive(mb) && mb.m_Started && mb.isActiveAndEnabled)
					Call(mb, "LateUpdate");
			StepCoroutines(true);
			Input.EndFrame();
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
				if (d.Value <= Time.time)
				{
					s_Destroys.Remove(d);
					DestroyNow(d.Key);
				}
			Action load = Application.s_PendingLoad;
			Application.s_PendingLoad = null;
			if (load != null)
				load();
		}

		static bool Alive(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && !mb.gameObject.m_Destroyed;
		}

		/// <summary>
		/// Only OnMouseDown, OnMouseDrag and OnMouseUp are sent, found by a 2D raycast through
		/// Camera.main, whereas Unity also sends OnMouseEnter, OnMouseOver, OnMouseExit and
		/// OnMouseUpAsButton.
		/// </summary>
		static void MouseMessages()
		{
			if (Input.GetMouseButtonDown(0))
			{
				s_MouseTarget = null;
				Camera cam = Camera.main;
				if (cam != null)
				{
					Vector3 p = cam.ScreenToWorldPoint(Input.mousePosition);
					RaycastHit2D hit = Physics2D.Raycast(new Vector2(p.x, p.y), Vector2.zero);
					if (hit.collider != null)
						s_MouseTarget = hit.collider.gameObject;
				}
				if (s_MouseTarget != null)
					Message(s_MouseTarget, "OnMouseDown", null);
			}
			else if (s_MouseTarget != null && Input.GetMouseButton(0))
				Message(s_MouseTarget, "OnMouseDrag", null);
			if (Input.GetMouseButtonUp(0) && s_MouseTarget != null)
			{
				Message(s_MouseTarget, "OnMouseUp", null);
				s_MouseTarget = null;
			}
		}

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static IEnumerable<GameObject> Objects()
		{
			return s_Objects.ToArray();
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found;
		}

		/// <summary>The GameObject and all below it, parents before children.</summary>
		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			list.Add(root);
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list[i].transform.m_Children)
					list.Add(child.gameObject);
			return list;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components)
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.m_Destroyed)
							list.Add(mb);
					}
			return list;
		}

		static void Broadcast(string method, object value)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Alive(mb))
					Call(mb, method, value);
		}

		internal static void ApplicationQuit()
		{
			Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
			QuitRequested = true;
		}

		// ---- lifecycle ----

		internal static void Awake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.m_Awoken)
				return;
			mb.m_Awoken = true;
			Run(mb, "Awake", null);
			if (mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
				Run(mb, "OnEnable", null);
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed)
					continue;
				if (!mb.m_Awoken)
					Awake(mb);
				else if (mb.m_Enabled)
					Run(mb, "OnEnable", null);
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed || !mb.m_Awoken)
					continue;
				StopCoroutines(mb, null, null);
				if (mb.m_Enabled)
					Call(mb, "OnDisable");
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> tree = Engine.Tree(go);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_Components.ToArray())
						DestroyComponent(c, g.activeInHierarchy);
				if (go.transform.m_Parent != null)
					go.transform.m_Parent.m_Children.RemoveAll(t => ReferenceEquals(t, go.transform));
				go.transform.m_Parent = null;
				foreach (GameObject g in tree)
				{
					g.m_Destroyed = true;
					s_Objects.Remove(g);
				}
				return;
			}
			Component comp = obj as Component;
			// A Transform falls through to the last line and is only marked destroyed, whereas
			// Unity refuses to destroy a Transform and logs an error.
			if (comp != null && !(comp is Transform))
			{
				DestroyComponent(comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.m_Destroyed)
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.m_Awoken)
			{
				if (active && mb.m_Enabled)
					Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			if (mb != null)
			{
				s_Invokes.RemoveAll(p => p.Owner == (object)mb);
				StopCoroutines(mb, null, null);
			}
			c.m_Destroyed = true;
		}

		/// <summary>Application.LoadLevel: every object but those kept by DontDestroyOnLoad goes.</summary>
		internal static void UnloadScene()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_KeepOnLoad && !go.m_IsAsset)
					DestroyNow(go);
		}

		// ---- messages ----

		static MethodInfo Method(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args)
					{
						found = m;
						break;
					}
				if (found != null)
					break;
			}
			s_Methods[key] = found;
			return found;
		}

		/// <summary>Calls a method of a script by name, with no argument or one, as Unity's messages do;
		/// what it throws is logged, as in Unity. Returns what the method returns.</summary>
		internal static object Call(MonoBehaviour mb, string name, object value = null)
		{
			MethodInfo m = Method(mb.GetType(), name, 1);
			if (m == null || (value == null && Method(mb.GetType(), name, 0) != null))
				m = Method(mb.GetType(), name, 0);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>Calls a lifecycle method; an IEnumerator one runs as a coroutine.</summary>
		static void Run(MonoBehaviour mb, string name, object value)
		{
			IEnumerator routine = Call(mb, name, value) as IEnumerator;
			if (routine != null)
				StartCoroutine(mb, routine, name);
		}

		internal static bool Message(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed)
					continue;
				if (Method(mb.GetType(), name, 0) == null && Method(mb.GetType(), name, 1) == null)
					continue;
				received = true;
				Run(mb, name, value);
			}
			return received;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			s_Invokes.Add(new Pending { Owner = mb, Method = method, Time = Time.time + time, Repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			s_Invokes.RemoveAll(p => p.Owner == (object)mb && (method == null || p.Method == method));
		}

		static void RunInvokes()
		{
			foreach (Pending p in s_Invokes.ToArray())
			{
				if (p.Time > Time.time || !s_Invokes.Contains(p))
					continue;
				if (!Alive(p.Owner))
				{
					s_Invokes.Remove(p);
					continue;
				}
				if (p.Repeat > 0f)
					p.Time += p.Repeat;
				else
					s_Invokes.Remove(p);
				Call(p.Owner, p.Method);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
		{
			Coroutine co = new Coroutine { m_Owner = mb, m_Routine = routine, m_MethodName = method };
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, object routine, string method)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (co.m_Owner == (object)mb && (routine == null || routine == co || routine == co.m_Routine) && (method == null || method == co.m_MethodName))
				{
					co.m_Done = true;
					s_Coroutines.Remove(co);
				}
		}

		static void Advance(Coroutine co)
		{
			while (co.m_Stack.Count > 0)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
					co.m_Stack.Clear();
					break;
				}
				if (co.m_Done)
					return;
				if (!more)
				{
					co.m_Stack.Pop();
					continue;
				}
				object wait = top.Current;
				if (wait is IEnumerator)
				{
					co.m_Stack.Push((IEnumerator)wait);
					continue;
				}
				co.m_Wait = wait;
				co.m_WaitFrame = Time.frameCount;
				return;
			}
			co.m_Done = true;
			s_Coroutines.Remove(co);
		}

		/// <summary>
		/// Whatever a coroutine yields, except a Coroutine, resumes on the next frame's first pass,
		/// and the end-of-frame pass never resumes anything, so a yielded WaitForSeconds or
		/// WaitForEndOfFrame does not wait as it does in Unity.
		/// </summary>
		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done)
					continue;
				if (!Alive(co.m_Owner) || !co.m_Owner.gameObject.activeInHierarchy)
				{
					co.m_Done = true;
					s_Coroutines.Remove(co);
					continue;
				}
				object wait = co.m_Wait;
				bool ready;
				if (endOfFrame || co.m_WaitFrame == Time.frameCount)
					ready = false;
				else if (wait is Coroutine)
					ready = ((Coroutine)wait).m_Done;
				else
					ready = true;
				if (ready)
					Advance(co);
			}
		}

		// ---- serialization: defaults and clones ----

		static bool IsEngineType(Type t)
		{
			return t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (IsEngineType(f.DeclaringType))
				return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static bool SerializableClass(Type t)
		{
			return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !t.IsArray
				&& !typeof(Delegate).IsAssignableFrom(t) && (t.Attributes & TypeAttributes.Serializable) != 0
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f))
						yield return f;
		}

		/// <summary>Serialized fields left unset start as Unity's serializer leaves them: empty arrays,
		/// lists and strings, and new instances of serializable classes.</summary>
		internal static void InitSerialized(object target)
		{
			InitSerialized(target, 0);
		}

		static void InitSerialized(object target, int depth)
		{
			if (depth > 6)
				return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (f.GetValue(target) != null)
					continue;
				Type t = f.FieldType;
				if (t == typeof(string))
					f.SetValue(target, "");
				else if (t.IsArray)
					f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(target, Activator.CreateInstance(t));
				else if (!IsEngineType(target.GetType()) && SerializableClass(t))
				{
					object value = Activator.CreateInstance(t, true);
					InitSerialized(value, depth + 1);
					f.SetValue(target, value);
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null)
				return null;
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = value.GetType();
			if (t.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
					dst.SetValue(CopyValue(src.GetValue(i), map, depth), i);
				return dst;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					dst.Add(CopyValue(item, map, depth));
				return dst;
			}
			if (depth < 7 && SerializableClass(t))
			{
				object dst = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in Fields(t))
					f.SetValue(dst, CopyValue(f.GetValue(value), map, depth + 1));
				return dst;
			}
			// A public field of a type Unity doesn't serialize, such as a Dictionary or a class
			// without [Serializable], reaches this line, so the copy shares the original's object,
			// whereas Unity would leave the copy with its own initial value.
			return value;
		}

		/// <summary>Instantiate: copies the GameObject of the original with its children and their
		/// components; references that point inside the original point into the copy.</summary>
		internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component)
				source = ((Component)original).gameObject;
			// Any other Object, such as an audio clip, comes back as the original itself, whereas
			// Unity's Instantiate returns a copy.
			if (source == null)
				return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(source, map, pairs);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> pair in pairs)
				foreach (FieldInfo f in Fields(pair.Key.GetType()))
					f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map, 0));
			if (parent != null)
				copy.transform.SetParent(parent, false);
			if (placed)
			{
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			}
			List<GameObject> tree = Tree(copy);
			foreach (GameObject go in tree)
			{
				go.m_IsAsset = false;
				Register(go);
			}
			foreach (GameObject go in tree)
				if (go.activeInHierarchy)
					Activate(go);
			Object result;
			map.TryGetValue(original, out result);
			return result;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject copy = NewUnregistered(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			pairs.Add(new KeyValuePair<Component, Component>(source.transform, copy.transform));
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.m_GameObject = copy;
				Behaviour b = c as Behaviour;
				if (b != null)
					((Behaviour)d).m_Enabled = b.m_Enabled;
				copy.m_Components.Add(d);
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform child in source.transform.m_Children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map, pairs);
				childCopy.transform.m_Parent = copy.transform;
				copy.transform.m_Children.Add(childCopy.transform);
			}
			return copy;
		}

		static GameObject NewUnregistered(string name)
		{
			GameObject go = new GameObject(name, true);
			s_Objects.Remove(go);
			return go;
		}
	}
}
