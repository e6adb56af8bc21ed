// Stand-in for UnityEngine.MonoBehaviour (Unity engine): the base of the game's scripts, with coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var co = new Coroutine (this, routine);
			Engine.coroutines.Add (co);
			co.Step ();
			return co;
		}

		public void StopAllCoroutines ()
		{
			foreach (Coroutine co in Engine.coroutines)
				if (co.owner == this)
					co.done = true;
		}
	}
}
