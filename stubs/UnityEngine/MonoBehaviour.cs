// Stand-in for the Unity engine (not Unity itself): MonoBehaviour, coroutines, Invoke and time.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			var method = Engine.FindMethod(GetType(), methodName, 0);
			return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach(Coroutine c in Engine.coroutines)
			{
				if(c.owner == this && c.methodName == methodName) c.done = true;
			}
		}

		public void StopAllCoroutines()
		{
			foreach(Coroutine c in Engine.coroutines)
			{
				if(c.owner == this) c.done = true;
			}
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, methodName = methodName, at = Time.time + time, interval = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, methodName = methodName, at = Time.time + time, interval = repeatRate });
		}

		public void CancelInvoke()
		{
			Engine.invokes.RemoveAll(i => i.owner == this);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.owner == this && i.methodName == methodName);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal int lastFrame;
		internal float resumeAt;
		internal Coroutine waitingOn;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}
}
