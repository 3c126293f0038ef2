// Stand-in for the Unity engine (not Unity itself): the player loop. The host steps frames with
// Engine.Step or Engine.Run and sends the application's pause and quit; tests clear the scene with Clear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public float at;
			public float interval;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Exceptions thrown by scripts, which Unity logs and goes on from.</summary>
		public static List<Exception> Exceptions = new List<Exception>();

		public const float FrameTime = 1f / 30f;

		/// <summary>
		/// Steps frames of FrameTime real seconds until the given time has passed.
		/// </summary>
		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
			for(int i = 0; i < frames; i++) Step(FrameTime);
		}

		public static void Step(float seconds)
		{
			Time.frameCount++;
			// Delta time is the scaled step with no upper bound, whereas Unity clamps it at
			// Time.maximumDeltaTime.
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;

			foreach(MonoBehaviour b in Behaviours())
			{
				if(!b._started && b._enabled && b._awoken && b.gameObject.activeInHierarchy)
				{
					b._started = true;
					Call(b, "Start", null);
				}
			}
			// Physics advances once per frame by the frame's delta and no FixedUpdate is sent;
			// Unity steps physics in fixed timesteps, zero or more per frame, each with
			// FixedUpdate.
			Physics.Simulate(Time.deltaTime);
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			Broadcast("LateUpdate");
			Input.EndFrame();
			FlushDestroyed();
		}

		/// <summary>
		/// Sends OnApplicationPause(paused) to every active script, as the phone does.
		/// </summary>
		public static void ApplicationPause(bool paused)
		{
			foreach(MonoBehaviour b in Behaviours()) Call(b, "OnApplicationPause", paused);
		}

		public static void ApplicationQuit()
		{
			foreach(MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit", null);
		}

		/// <summary>
		/// Takes the object out of the scene and keeps it as a prefab asset, to be instantiated.
		/// </summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go._asset = true;
			return go;
		}

		/// <summary>
		/// Empties the scene and resets time, for a new start in the same process.
		/// </summary>
		public static void Clear()
		{
			foreach(GameObject go in objects.ToArray())
			{
				if(!go._destroyed && go.transform.parent == null) DestroyTree(go, true);
			}
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			Exceptions.Clear();
			Physics.Clear();
			Input.SetPointer(false, Vector2.zero);
			Input.EndFrame();
			Time.timeScale = 1f;
			Time.time = 0f;
			Time.frameCount = 0;
		}

		/// <summary>
		/// The live components of the type on objects active in the scene.
		/// </summary>
		internal static List<T> Active<T>() where T : Component
		{
			var found = new List<T>();
			foreach(GameObject go in objects)
			{
				if(!go.activeInHierarchy) continue;
				foreach(Component c in go._components)
				{
					if(c is T && !c._destroyed) found.Add((T)c);
				}
			}
			return found;
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Active<MonoBehaviour>();
		}

		static void Broadcast(string message)
		{
			foreach(MonoBehaviour b in Behaviours())
			{
				if(b._started && b._enabled && !b._destroyed && b.gameObject.activeInHierarchy) Call(b, message, null);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			MethodInfo found;
			if(_methods.TryGetValue((type, name, parameters), out found)) return found;
			for(Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			}
			_methods[(type, name, parameters)] = found;
			return found;
		}

		/// <summary>
		/// Calls a message by name, as Unity does: with the argument when the method takes one.
		/// </summary>
		internal static object Call(MonoBehaviour target, string name, object argument)
		{
			MethodInfo method = FindMethod(target.GetType(), name, 1);
			object[] args = new[] { argument };
			if(method == null || (argument == null && method.GetParameters()[0].ParameterType.IsValueType))
			{
				method = FindMethod(target.GetType(), name, 0);
				args = null;
			}
			if(method == null) return null;
			try
			{
				return method.Invoke(target, args);
			}
			catch(TargetInvocationException e)
			{
				Console.Error.Write("In " + target.GetType().Name + "." + name + " of '" + target.name + "': ");
				Report(e.InnerException);
				return null;
			}
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine("Exception: " + e);
		}

		internal static void Wake(Component component)
		{
			var b = component as MonoBehaviour;
			if(b == null) return;
			if(!b._awoken)
			{
				b._awoken = true;
				Call(b, "Awake", null);
			}
			if(b._enabled && !b._destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}

		internal static void Activate(GameObject go)
		{
			if(go.activeInHierarchy) ChangeActive(go, true);
		}

		/// <summary>
		/// Sends Awake and OnEnable, or OnDisable, through the part of the hierarchy whose state
		/// changes; deactivated scripts lose their coroutines.
		/// </summary>
		internal static void ChangeActive(GameObject go, bool active)
		{
			foreach(Component c in go._components.ToArray())
			{
				var b = c as MonoBehaviour;
				if(b == null || b._destroyed) continue;
				if(active)
				{
					Wake(b);
				}
				else
				{
					if(b._enabled) Call(b, "OnDisable", null);
					b.StopAllCoroutines();
				}
			}
			foreach(Transform child in go.transform._children.ToArray())
			{
				if(child.gameObject._activeSelf) ChangeActive(child.gameObject, active);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if(!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.lastFrame = Time.frameCount;
			c.waitingOn = null;
			c.resumeAt = 0f;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch(Exception e)
			{
				Report(e);
				more = false;
			}
			if(!more)
			{
				c.done = true;
				return;
			}
			object current = c.routine.Current;
			// Only WaitForSeconds, a Coroutine or an IEnumerator is waited on; anything else,
			// WaitForEndOfFrame included, resumes on the next frame's coroutine pass, whereas
			// Unity resumes WaitForEndOfFrame at the end of the same frame.
			if(current is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
			else if(current is Coroutine) c.waitingOn = (Coroutine)current;
			else if(current is IEnumerator) c.waitingOn = StartCoroutine(c.owner, (IEnumerator)current, null);
		}

		static void RunCoroutines()
		{
			foreach(Coroutine c in coroutines.ToArray())
			{
				if(c.done || c.lastFrame == Time.frameCount) continue;
				if(c.owner._destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				if(c.waitingOn != null && !c.waitingOn.done) continue;
				if(Time.time < c.resumeAt) continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			foreach(Invocation i in invokes.ToArray())
			{
				if(!invokes.Contains(i) || Time.time < i.at) continue;
				if(i.owner._destroyed)
				{
					invokes.Remove(i);
					continue;
				}
				if(i.interval > 0) i.at += i.interval;
				else invokes.Remove(i);
				MethodInfo method = FindMethod(i.owner.GetType(), i.methodName, 0);
				// An invoked name with no parameterless method is dropped without a message; Unity
				// logs an error when an invoked method can't be called.
				if(method != null) Call(i.owner, i.methodName, null);
			}
		}

		static void FlushDestroyed()
		{
			while(destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if(obj._destroyed) continue;
				if(obj is GameObject) DestroyTree((GameObject)obj, true);
				else DestroyComponent((Component)obj);
			}
		}

		static void DestroyComponent(Component c)
		{
			var b = c as MonoBehaviour;
			if(b != null && b._awoken)
			{
				if(b._enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
				Call(b, "OnDestroy", null);
				b.StopAllCoroutines();
				b.CancelInvoke();
			}
			c._destroyed = true;
			c.gameObject._components.Remove(c);
		}

		static void DestroyTree(GameObject go, bool root)
		{
			foreach(Transform child in go.transform._children.ToArray()) DestroyTree(child.gameObject, false);
			foreach(Component c in go._components.ToArray())
			{
				if(!(c is Transform)) DestroyComponent(c);
			}
			if(root && go.transform.parent != null) go.transform.SetParentRaw(null);
			go._destroyed = true;
			go.transform._destroyed = true;
			objects.Remove(go);
		}
	}
}
