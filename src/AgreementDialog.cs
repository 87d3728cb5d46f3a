using UnityEngine;

/// <summary>
/// The terms shown on first play. Its agree button asks the server to create the account; the boot goes on
/// once WebRequest.m_CreateFlag is set, and a failed request leaves the dialog open to agree again.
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
			WebRequest.sInstance.RegisterUser(success => Debug.Log("RegisterUser: " + success));
	}

	public override bool IsMoneyEnable()
	{
		return false;
	}
}
