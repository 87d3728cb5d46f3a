// Stands in for UnityEngine.Behaviour: a component that can be enabled, with OnEnable/OnDisable when toggled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (value) Wake(); else Sleep(false);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && go.activeInHierarchy; } }

		internal override bool On { get { return m_Enabled; } }
	}
}
