// Stand-in for UnityEngine.MonoBehaviour: coroutines (yield null, WaitForSeconds, WaitForEndOfFrame, a WWW,
// a nested IEnumerator or Coroutine), Invoke, InvokeRepeating and CancelInvoke by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Host.Invocation> invokes = new List<Host.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutineNamed(routine, null); }

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = Host.FindMethod(GetType(), methodName, 0) ?? Host.FindMethod(GetType(), methodName, 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutineNamed((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
		}

		/// <summary>
		/// A routine is started here even when the owning object is inactive; Unity refuses to
		/// start a coroutine on an inactive GameObject and logs an error instead.
		/// </summary>
		Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			var co = new Coroutine(this, routine, methodName);
			coroutines.Add(co);
			Host.RunCoroutine(co);
			return co;
		}

		public void StopCoroutine(IEnumerator routine) { foreach (var co in coroutines.Where(c => c.root == routine).ToList()) co.Stop(); }
		public void StopCoroutine(string methodName) { foreach (var co in coroutines.Where(c => c.methodName == methodName).ToList()) co.Stop(); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopAllCoroutines() { foreach (var co in coroutines.ToList()) co.Stop(); }

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal readonly string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingOn;
		internal int yieldFrame;
		internal float resumeTime;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			root = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
