// Stand-in for UnityEngine.Behaviour (Unity engine): a component that can be enabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				_enabled = value;
				if (go != null)
					Engine.Sync (this);
			}
		}

		internal void CopyEnabled (Behaviour from)
		{
			_enabled = from._enabled;
		}
	}
}
