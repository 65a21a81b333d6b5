// Stand-in for the engine's player loop, plus a small host API of the stand-in's own that example/ and
// tests/ use to build a scene, run frames, move the pointer and deliver contacts. Not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double at;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool loading = true;
		internal static double time, fixedTime;
		internal static int frame, fixedStep;
		static GameObject pressed;

		/// <summary>
		/// Every frame advances time by exactly this, unlike Unity, where deltaTime is measured
		/// from the real time elapsed.
		/// </summary>
		public const float FrameTime = 1f / 60;
		public static bool SignInRefused;
		/// <summary>Exceptions thrown by the scripts, as the engine would log them.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void Reset()
		{
			foreach (var go in objects) go.destroyed = true;
			foreach (var c in components) c.destroyed = true;
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			Errors.Clear();
			loading = true;
			time = fixedTime = 0;
			frame = fixedStep = 0;
			pressed = null;
			Input.Clear();
			Input.mousePosition = Vector3.zero;
			Physics.ground = null;
			EventSystem.current.currentSelectedGameObject = null;
			SignInRefused = false;
			GooglePlayGames.PlayGamesPlatform.Reset();
			Random.InitState(0);
		}

		public static void Begin()
		{
			loading = false;
			foreach (var c in components.ToList())
				if (!c.destroyed && c.owner.activeInHierarchy) Wake(c);
		}

		public static GameObject Find(string name) =>
			objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? objects.FirstOrDefault(o => o.name == name);

		public static Component Find(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

		// ---- the player's part ----

		public static void Run(float seconds)
		{
			double end = time + seconds - 1e-6;
			while (time < end) Frame();
		}

		public static void PointerDown(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.held = Input.down = true;
			Frame();
		}

		public static void PointerMove(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Frame();
		}

		public static void PointerUp(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.held = false;
			Input.up = true;
			if (pressed != null) SendAll(pressed, "OnMouseUp");
			pressed = null;
			Frame();
		}

		public static void Press(GameObject target)
		{
			Input.held = Input.down = true;
			foreach (var handler in target.GetComponents<IPointerDownHandler>())
				Guard(() => handler.OnPointerDown(new PointerEventData(EventSystem.current)));
			// The target is hit directly, with no raycast from the pointer, and
			// Input.mousePosition is left where it was, unlike Unity, which sends OnMouseDown to
			// the collider under the pointer.
			if (HasEnabledCollider(target))
			{
				pressed = target;
				SendAll(target, "OnMouseDown");
			}
			Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.key = key;
			Frame();
		}

		public static void Trigger(GameObject target, GameObject other)
		{
			var collider = other.GetComponent<Collider>();
			if (target.activeInHierarchy && other.activeInHierarchy && collider.enabled) SendAll(target, "OnTriggerEnter", collider);
		}

		public static void Collide(GameObject target, GameObject other)
		{
			if (target.activeInHierarchy) SendAll(target, "OnCollisionEnter", new Collision(other.GetComponent<Collider>()));
		}

		static bool HasEnabledCollider(GameObject go) => go.activeInHierarchy && go.GetComponents<Collider>().Any(c => c.enabled);

		// ---- the frame loop ----

		public static void Frame()
		{
			frame++;
			var live = components.OfType<MonoBehaviour>().Where(b => b.running && b.isActiveAndEnabled).ToList();
			foreach (var b in live.Where(b => !b.started))
			{
				b.started = true;
				if (b.isActiveAndEnabled) Send(b, "Start");
			}
			while (fixedTime + Time.fixedDeltaTime <= time + FrameTime + 1e-9)
			{
				fixedTime += Time.fixedDeltaTime;
				fixedStep++;
				Time.deltaTime = Time.fixedDeltaTime;
				Time.time = (float)fixedTime;
				foreach (var b in live) if (b.isActiveAndEnabled) Send(b, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Resume(c => c.waitFor is WaitForFixedUpdate && c.yieldedFrame < fixedStep);
			}
			time += FrameTime;
			Time.time = (float)time;
			Time.deltaTime = FrameTime;
			if (pressed != null && Input.held && HasEnabledCollider(pressed)) SendAll(pressed, "OnMouseDrag");
			foreach (var b in live) if (b.isActiveAndEnabled) Send(b, "Update");
			foreach (var call in invokes.Where(i => i.at <= time + 1e-6).ToList())
			{
				if (!invokes.Remove(call) || call.owner.destroyed) continue;
				Call(call.owner, call.method);
			}
			Resume(c => c.yieldedFrame < frame && Ready(c));
			var camera = Camera.main;
			if (camera != null)
				foreach (var b in camera.GetComponents<MonoBehaviour>())
					if (b.isActiveAndEnabled) Send(b, "OnRenderImage", null, null);
			Resume(c => c.waitFor is WaitForEndOfFrame);
			foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.target);
			}
			Input.Clear();
		}

		static bool Ready(Coroutine c)
		{
			switch (c.waitFor)
			{
				case null: return true;
				case WaitForSeconds _:
				case WaitForSecondsRealtime _: return time >= c.resumeAt - 1e-6;
				case WaitUntil w: return w.predicate();
				case Coroutine inner: return inner.done;
				default: return false;
			}
		}

		static void Resume(Func<Coroutine, bool> due)
		{
			foreach (var c in coroutines.ToList())
				if (!c.done && due(c)) Step(c);
		}

		// ---- coroutines and invocations ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Log(e); more = false; }
			if (!more || co.done)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			object wait = co.routine.Current;
			if (wait is IEnumerator nested) wait = StartCoroutine(co.owner, nested);
			co.waitFor = wait;
			co.yieldedFrame = wait is WaitForFixedUpdate ? fixedStep : frame;
			if (wait is WaitForSeconds s) co.resumeAt = time + s.seconds;
			// Counted on the same host clock as WaitForSeconds; in Unity it runs on unscaled real
			// time instead.
			if (wait is WaitForSecondsRealtime r) co.resumeAt = time + r.seconds;
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (var c in coroutines.Where(c => match(c)).ToList())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		internal static object Call(Component target, string name)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null) return Guard(() => method.Invoke(target, null));
			}
			Debug.Log("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
			return null;
		}

		// ---- messages ----

		internal static void Send(Component target, string message, params object[] args)
		{
			var key = (target.GetType(), message, args.Length);
			if (!methods.TryGetValue(key, out var method))
			{
				for (var type = target.GetType(); method == null && type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
					method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method == null) return;
			var result = Guard(() => method.Invoke(target, args));
			if (result is IEnumerator routine && target is MonoBehaviour owner) StartCoroutine(owner, routine);
		}

		static void SendAll(GameObject target, string message, params object[] args)
		{
			foreach (var b in target.GetComponents<MonoBehaviour>()) Send(b, message, args);
		}

		static object Guard(Func<object> action)
		{
			try { return action(); }
			catch (Exception e) { Log(e is TargetInvocationException t ? t.InnerException : e); return null; }
		}

		static void Guard(Action action) => Guard(() => { action(); return null; });

		static void Log(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}

		// ---- lifecycle ----

		internal static void Attach(GameObject go, Component component)
		{
			component.owner = go;
			go.components.Add(component);
			components.Add(component);
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && c.owner.activeInHierarchy && !c.running) Enable(b);
		}

		internal static void Enable(Behaviour b)
		{
			b.running = true;
			Send(b, "OnEnable");
		}

		internal static void Disable(Behaviour b)
		{
			b.running = false;
			Send(b, "OnDisable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (loading) return;
			foreach (var c in go.components.ToList())
			{
				if (nowActive) Wake(c);
				else
				{
					if (c is Behaviour b && b.running) Disable(b);
					if (c is MonoBehaviour m) StopCoroutines(co => co.owner == m);
				}
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
		}

		internal static void ScheduleDestroy(Object target, float delay)
		{
			if (target != null) destroys.Add((target, time + delay));
		}

		static void DestroyNow(Object target)
		{
			if (target == null) return;
			if (target is Component component)
			{
				if (component is Behaviour b && b.running) Disable(b);
				component.destroyed = true;
				component.owner.components.Remove(component);
				components.Remove(component);
				return;
			}
			var go = (GameObject)target;
			if (go.activeInHierarchy) ActivationChanged(go, false);
			go.transform.Detach();
			Forget(go);
		}

		static void Forget(GameObject go)
		{
			foreach (Transform child in go.transform) Forget(child.gameObject);
			go.destroyed = true;
			objects.Remove(go);
			foreach (var c in go.components)
			{
				c.destroyed = true;
				components.Remove(c);
				if (c is MonoBehaviour m)
				{
					StopCoroutines(co => co.owner == m);
					invokes.RemoveAll(i => i.owner == m);
				}
			}
		}

		// ---- Instantiate ----

		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			var source = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(source, map, null);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!loading && copy.activeInHierarchy)
				foreach (var c in copy.GetComponentsInChildren<Component>()) Wake(c);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, Transform parent)
		{
			var go = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)Activator.CreateInstance(c.GetType());
				Attach(go, clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform) CloneTree(child.gameObject, map, go.transform);
			return go;
		}

		// The engine copies a script's public fields and an engine component's whole state; references
		// into the copied hierarchy point at the copy's own parts.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			bool engineType = from.GetType().Assembly == typeof(Host).Assembly;
			for (var type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engineType || field.IsPublic) field.SetValue(to, Remap(field.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
				case Array array:
					var copy = (Array)array.Clone();
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
					return copy;
				case IList list when value.GetType().IsGenericType:
					var newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (var item in list) newList.Add(Remap(item, map));
					return newList;
				// Dictionaries are copied entry by entry here, unlike Unity, which does not
				// serialize them, so a Unity clone keeps the field's own initial value.
				case IDictionary _: return Activator.CreateInstance(value.GetType(), value);
				default: return value;
			}
		}
	}
}
