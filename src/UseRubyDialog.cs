using UnityEngine;

/// <summary>
/// Spending rubies: OK spends them and calls back the object that asked (m_Type says what for; a shortage calls the
/// target's BuyShortage, an order slot's or the processing facility's); with too few rubies it says so and OK opens the
/// ruby purchase instead.
/// </summary>
public class UseRubyDialog : DialogBase
{
	public TextMeshHelper m_Text;
	public TextMeshHelper m_RubyCountText;

	private int m_RubyCount;
	private GameObject m_Target;
	private string m_Type;

	public void SetParam(int rubyCount, GameObject target, string type)
	{
		m_RubyCount = rubyCount;
		m_Target = target;
		m_Type = type;
	}

	protected override void StartOpen()
	{
		m_RubyCountText.SetText(m_RubyCount.ToString());
		m_Text.SetTextByKeyString(IsEnough() ? "USERUBY_TEXT" : "USERUBY_SHORTAGE");
	}

	private bool IsEnough()
	{
		return PlayerController.GetRuby() >= m_RubyCount;
	}

	public override void ButtonReleased(ButtonManager iButton)
	{
		switch (iButton.name)
		{
		case "OKButton":
			if (!IsEnough())
			{
				UIController.CloseDialog(name, () => UIController.OpenDialog("DialogAddRuby", null));
				break;
			}
			PlayerController.AddRuby(-m_RubyCount);
			WebRequest.sInstance.UseRuby(m_RubyCount, m_Type);
			if (m_Type == "skiptime")
			{
				OrderLineMenu menu = m_Target.GetComponent<OrderLineMenu>();
				menu.SkipTime();
				menu.SendSkipTimeActionLog(false, m_RubyCount.ToString());
			}
			else if (m_Type == "shortage")
				m_Target.SendMessage("BuyShortage");
			AutoSave.SaveWhenNextFrame();
			UIController.CloseDialog(name);
			break;
		case "CloseButton":
			UIController.CloseDialog(name);
			break;
		}
	}

	public override bool IsMoneyEnable()
	{
		return false;
	}
}
