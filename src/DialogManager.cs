using System.Collections.Generic;

/// <summary>
/// The stack of panels shown one over another; the last one is in front.
/// </summary>
public class DialogManager : Singleton<DialogManager>
{
	private List<DialogBase> m_Stack = new List<DialogBase>();

	public DialogBase ForefrontPanel
	{
		set
		{
			m_Stack.Remove(value);
			m_Stack.Add(value);
		}
	}

	public void ClearStack()
	{
		m_Stack.Clear();
	}
}
