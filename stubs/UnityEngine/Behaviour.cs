// Stand-in for the Unity engine: Behaviour (enabled state)
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				Engine.EnabledChanged(this);
			}
		}
		internal override bool lifecycleEnabled { get { return m_Enabled; } }
	}
}
