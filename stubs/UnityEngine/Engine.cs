// Stand-in for the Unity engine's player loop, messages and coroutines (stand-in API, not Unity's):
// the host drives it one frame of 1/30 s at a time with Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		internal static List<GameObject> roots = new List<GameObject>();
		public static bool loading;
		public static readonly List<string> Log = new List<string>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>Prints a line of what the game does, and keeps it for the tests.</summary>
		public static void Print(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Empties the scene and the clock, for a new scene.</summary>
		public static void Reset()
		{
			foreach (var go in roots.ToArray()) go.DestroyTree();
			roots.Clear();
			Log.Clear();
			Time.Reset();
			Input.Reset();
			Resources.prefabs.Clear();
		}

		/// <summary>Scene loading: Awake waits until EndLoad, as when the engine opens a scene file.</summary>
		public static void BeginLoad() { loading = true; }
		public static void EndLoad()
		{
			loading = false;
			foreach (var go in roots.ToArray()) if (go.activeInHierarchy) AwakeTree(go);
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
			while (stack.Count > 0) {
				var go = stack.Pop();
				yield return go;
				for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].gameObject);
			}
		}

		static IEnumerable<Behaviour> ActiveBehaviours()
		{
			return SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Behaviour>()).ToList();
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray()) AwakeComponent(c);
			foreach (var child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static void AwakeComponent(Component c)
		{
			if (c is Behaviour b && !b.m_Awoken) {
				b.m_Awoken = true;
				Call(b, "Awake", null, false);
			}
		}

		/// <summary>One frame: Start for new behaviours, Update for all, then the coroutines.</summary>
		public static void Step()
		{
			// Each frame sends only Start and Update; FixedUpdate, LateUpdate, OnEnable and
			// OnDisable are never called, though Unity calls them.
			Time.Advance();
			var behaviours = ActiveBehaviours();
			foreach (var b in behaviours)
				if (b.enabled && !b.m_Started && !b.m_Destroyed) { b.m_Started = true; Call(b, "Start", null, false); }
			foreach (var b in behaviours)
				if (b.enabled && b.m_Started && !b.m_Destroyed && b.gameObject.activeInHierarchy) Call(b, "Update", null, false);
			// A coroutine on an inactive object is kept and only paused, resuming when the object
			// turns active again; Unity stops an object's coroutines when it is deactivated.
			foreach (var mb in behaviours.OfType<MonoBehaviour>())
				if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy)
					foreach (var co in mb.coroutines.ToArray()) if (mb.coroutines.Contains(co) && !co.Advance()) mb.coroutines.Remove(co);
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime); i++) Step();
		}

		/// <summary>Sends a message to every behaviour of the objects in the scene (OnApplicationQuit, OnDrawGizmos).</summary>
		public static void Broadcast(string methodName)
		{
			foreach (var b in ActiveBehaviours()) Call(b, methodName, null, false);
		}

		internal static void SendMessage(GameObject go, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var c in go.components.OfType<Behaviour>().ToArray())
				if (Find(c.GetType(), methodName).Length > 0) { received = true; Call(c, methodName, value, true); }
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		static MethodInfo[] Find(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out var found)) {
				found = new MethodInfo[0];
				for (var t = type; t != null && found.Length == 0; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				methods[(type, name)] = found;
			}
			return found;
		}

		/// <summary>Calls a message method, public or private, with the value when it takes one.</summary>
		internal static object Call(Component target, string name, object value, bool hasValue)
		{
			var candidates = Find(target.GetType(), name);
			var method = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && hasValue
					&& (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (method == null) return null;
			try {
				var result = method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator routine && (name == "Start" || name == "Awake") && target is MonoBehaviour mb)
					mb.StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + name
					+ "\n" + e.InnerException.StackTrace);
				return null;
			}
		}
	}

	public sealed class Coroutine
	{
		internal readonly string name;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float wait;

		internal Coroutine(string name, IEnumerator routine)
		{
			this.name = name;
			if (routine != null) stack.Push(routine);
		}

		/// <summary>Runs the routine to its next yield; false when it has ended.</summary>
		internal bool Advance()
		{
			if (wait > 0) { wait -= Time.deltaTime; if (wait > 0) return true; }
			while (stack.Count > 0) {
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine " + name + "\n" + e.StackTrace); stack.Clear(); return false; }
				if (!more) { stack.Pop(); continue; }
				switch (top.Current) {
				case WaitForSeconds w: wait = w.seconds; return true;
				case IEnumerator nested: stack.Push(nested); continue;
				// Any other yielded value, including null or a Coroutine returned by
				// StartCoroutine, waits just one frame; Unity waits for a yielded Coroutine to
				// finish.
				default: return true;
				}
			}
			return false;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
