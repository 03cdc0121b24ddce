// Stand-in for Unity's Behaviour and MonoBehaviour (coroutines, Invoke by method name) and the yield
// instructions (WaitForSeconds, Coroutine, AsyncOperation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool on = true;

		// a disabled behaviour gets no Update; its coroutines and invokes go on
		public bool enabled
		{
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && value && b.awake && go.activeInHierarchy)
					Engine.Enable(b);
				else if (b != null && !value)
					Engine.Disable(b);
			}
		}

		public bool isActiveAndEnabled { get { return on && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started, live;

		public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.Invoke(this, methodName, value) as IEnumerator;
			if (routine == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Start(routine, methodName);
		}

		Coroutine Start(IEnumerator routine, string methodName)
		{
			if (!go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, root = routine, methodName = methodName };
			c.stack.Push(routine);
			Engine.coroutines.Add(c);
			c.Advance();
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this && c.root == routine)
					c.done = true;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this && c.methodName == methodName)
					c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this)
					c.done = true;
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName); }
		public bool IsInvoking() { return Engine.invokes.Exists(i => i.owner == this); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == this && i.name == methodName); }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Only 0 or 1 here; Unity also reports values in between while the operation runs.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
	}

	// a running coroutine: a stack of nested IEnumerators and what the top one waits for
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;

		internal Coroutine() { }

		// waits never end in the frame that began them
		internal bool Ready()
		{
			if (Time.frameCount <= frame)
				return false;
			if (wait is WaitForSeconds)
				return Time.time >= until;
			if (wait is Coroutine)
				return ((Coroutine)wait).done;
			if (wait is AsyncOperation)
				return ((AsyncOperation)wait).isDone;
			if (wait is WWW)
				return ((WWW)wait).isDone;
			return true;
		}

		internal void Advance()
		{
			while (!done) {
				if (stack.Count == 0) {
					done = true;
					return;
				}
				IEnumerator top = stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (System.Exception e) {
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!more) {
					stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator) {
					stack.Push((IEnumerator)top.Current);
					continue;
				}
				wait = top.Current;
				frame = Time.frameCount;
				if (wait is WaitForSeconds)
					until = Time.time + ((WaitForSeconds)wait).seconds;
				return;
			}
		}
	}
}
