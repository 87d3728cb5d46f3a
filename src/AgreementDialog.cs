/// <summary>
/// The terms shown on first play: agreeing asks the server to create the account.
/// </summary>
public class AgreementDialog : DialogBase
{
	public void OpenAnimation()
	{
		PlayOpenAnimation("OpenDialog", this);
	}

	public void CloseAnimation()
	{
		PlayCloseAnimation("CloseDialog", this);
	}

	public override void ButtonReleased(ButtonManager iButton)
	{
		if (iButton.name == "AgreeButton")
			WebRequest.sInstance.RegisterUser(null);
	}

	public override bool IsMoneyEnable()
	{
		return false;
	}
}
