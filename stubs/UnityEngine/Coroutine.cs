// Stand-in for UnityEngine.Coroutine and its yield instructions (Unity engine), run once a frame by Engine.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Every operation starts done, so a coroutine that yields one goes on at its next step;
		/// Unity waits until the load finishes.
		/// </summary>
		public bool isDone = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal bool done;
		internal readonly int startFrame = Time.frameCount;
		readonly IEnumerator routine;
		object waitFor;
		float resumeAt;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready ()
		{
			if (waitFor is WaitForSeconds)
				return Time.time >= resumeAt;
			if (waitFor is AsyncOperation op)
				return op.isDone;
			if (waitFor is Coroutine co)
				return co.done;
			return true;
		}

		internal void Step ()
		{
			if (done)
				return;
			if (!routine.MoveNext ()) {
				done = true;
				return;
			}
			waitFor = routine.Current;
			if (waitFor is WaitForSeconds w)
				resumeAt = Time.time + w.seconds;
			else if (waitFor is IEnumerator nested)
				waitFor = owner.StartCoroutine (nested);
		}
	}
}
