// Stand-in for Unity's MonoBehaviour: messages found by name with reflection (private or public),
// coroutines and Invoke, run by the frames of Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Messages and coroutines here are driven by Engine's frames: a yield is resumed once Due
	/// holds, and a coroutine that yields one already finished goes straight on in the same Step.
	/// In this stub WaitForEndOfFrame is only a one-frame wait, due from the next Engine frame,
	/// while Unity resumes it at the end of the frame in which it was yielded.
	/// </summary>
	public class YieldInstruction { }

	public class WaitForEndOfFrame : YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingFor;
		internal int resumeFrame;
		internal float resumeTime;

		/// <summary>Runs the routine up to its next yield; a finished coroutine yielded goes on at once.</summary>
		internal void Step()
		{
			while (!done)
			{
				bool more;
				try { more = routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (!more) { done = true; return; }
				waitingFor = routine.Current;
				resumeFrame = Engine.frame + 1;
				WaitForSeconds wait = waitingFor as WaitForSeconds;
				if (wait != null) resumeTime = Time.time + wait.seconds;
				Coroutine inner = waitingFor as Coroutine;
				if (inner == null || !inner.done) return;
			}
		}

		internal bool Due()
		{
			if (waitingFor is WaitForSeconds) return Time.time >= resumeTime - 1e-5f;
			Coroutine inner = waitingFor as Coroutine;
			if (inner != null) return inner.done;
			return Engine.frame >= resumeFrame;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started, enableSent;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		internal void Wake()
		{
			if (!awake) { awake = true; Message("Awake"); }
			SendEnabled(enabled && gameObject.activeInHierarchy);
		}

		/// <summary>OnEnable and OnDisable alternate, once each, as the behaviour comes and goes.</summary>
		internal void SendEnabled(bool value)
		{
			if (value == enableSent || (value && !awake)) return;
			enableSent = value;
			Message(value ? "OnEnable" : "OnDisable");
		}

		/// <summary>The behaviour leaves the running scene: OnDisable if it was enabled, and its coroutines end.</summary>
		internal void Leave()
		{
			SendEnabled(false);
			StopAllCoroutines();
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return methodCache[key] = list.ToArray();
		}

		/// <summary>Calls the named method if this behaviour has one; an exception in it is logged, as Unity does.</summary>
		internal bool Message(string name, object value = null)
		{
			MethodInfo[] methods = Methods(GetType(), name);
			if (methods.Length == 0) return false;
			MethodInfo m = Array.Find(methods, x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? methods[0];
			object result = Call(m, m.GetParameters().Length == 0 ? null : new[] { value });
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartCoroutine(routine);
			return true;
		}

		internal object Call(MethodInfo m, object[] args)
		{
			try { return m.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Array.Find(Methods(GetType(), methodName), x => x.GetParameters().Length == 0);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Begin((IEnumerator)m.Invoke(this, null), methodName);
		}

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (c.methodName == methodName) c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time)
		{
			MethodInfo m = Array.Find(Methods(GetType(), methodName), x => x.GetParameters().Length == 0);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = m, time = Time.time + time });
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
