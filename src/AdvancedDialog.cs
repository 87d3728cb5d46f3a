/// <summary>
/// The advanced account dialog; with m_EncourageFlag set (cleared on close) it urges the player to take one.
/// </summary>
public class AdvancedDialog : DialogBase
{
	public static bool m_EncourageFlag;

	public TextMeshHelper m_Text;

	protected override void StartOpen()
	{
		m_Text.SetTextByKeyString(m_EncourageFlag ? "ADVANCED_ENCOURAGE" : "ADVANCED_ACCOUNT", true);
	}

	protected override void FinishClose()
	{
		m_EncourageFlag = false;
		gameObject.SetActive(false);
	}

	public override void ButtonReleased(ButtonManager iButton)
	{
		if (iButton.name == "CloseButton")
			UIController.CloseDialog(name);
	}

	public override bool IsMoneyEnable()
	{
		return false;
	}
}
