// Stand-in only: the host's handle on the Unity stand-in. It runs the frames that Unity's player
// loop would run, loads scenes through the loader the host registers, and clears all for a test.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal MethodInfo method;
			internal float time;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static int frame;
		internal static string levelToLoad;

		/// <summary>Raised once a frame after the Updates, for the plug-in stand-ins that animate.</summary>
		internal static event Action Ticked;

		/// <summary>Real seconds per frame.</summary>
		public static float FrameTime = 0.02f;

		/// <summary>Builds the named scene; Application.LoadLevel calls it at the end of the frame.</summary>
		public static Action<string> SceneLoader;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Running(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		public static void Step()
		{
			frame++;
			Time.Advance();
			Input.NextFrame();
			foreach (MonoBehaviour b in Behaviours())
				if (Running(b) && !b.started) { b.started = true; b.Message("Start"); }
			foreach (MonoBehaviour b in Behaviours())
				if (Running(b) && b.started) b.Message("Update");
			if (Ticked != null) Ticked();
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Due()) c.Step();
			foreach (Coroutine c in coroutines.FindAll(c => c.done)) c.owner.coroutines.Remove(c);
			coroutines.RemoveAll(c => c.done);
			foreach (Invocation i in invokes.ToArray())
				if (Time.time >= i.time - 1e-5f && invokes.Remove(i) && !i.owner.destroyed) i.owner.Call(i.method, null);
			foreach (MonoBehaviour b in Behaviours())
				if (Running(b) && b.started) b.Message("LateUpdate");
			foreach (GameObject go in objects.ToArray())
				foreach (NavMeshAgent agent in go.GetComponents<NavMeshAgent>()) agent.Move();
			Physics.Contacts();
			DestroyQueued();
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null && !go.persistent) go.DestroyNow();
				Application.loadedLevelName = level;
				if (SceneLoader != null) SceneLoader(level);
			}
		}

		static void DestroyQueued()
		{
			foreach (Object o in destroyQueue.ToArray())
			{
				GameObject go = o as GameObject;
				if (go != null) { go.DestroyNow(); continue; }
				Component c = (Component)o;
				if (c is MonoBehaviour) ((MonoBehaviour)c).Leave();
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			destroyQueue.Clear();
		}

		/// <summary>Runs frames until that many real seconds have passed.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Step();
		}

		/// <summary>Sends OnApplicationPause to every behaviour of the active objects.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours()) b.Message("OnApplicationPause", paused);
		}

		/// <summary>Clears everything for a new test: objects (kept ones too), time, input, pending work.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) go.DestroyNow();
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			levelToLoad = null;
			frame = 0;
			Time.Reset();
			Input.SetTouch(false, Vector3.zero);
			Physics.Clear();
			Application.loadedLevelName = "";
		}
	}
}
