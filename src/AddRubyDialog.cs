using UnityEngine;

/// <summary>
/// Buying rubies: "BuyButton" asks the billing service (offline, the no-connection notice shows instead);
/// rubies are added only for a paid purchase.
/// </summary>
public class AddRubyDialog : DialogBase
{
	public TextMeshHelper m_Text;
	public int m_RubyCount = 10;

	protected override void StartOpen()
	{
		m_Text.SetTextByKeyString("ADDRUBY_TEXT");
	}

	public override void ButtonReleased(ButtonManager iButton)
	{
		switch (iButton.name)
		{
		case "BuyButton":
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				UIController.GetDialog<NetworkNoConnectionDialog>().SetDialog("Ruby");
				UIController.OpenDialog("DialogNetworkNoConnection");
				break;
			}
			Billing.Purchase("ruby" + m_RubyCount, paid => {
				if (paid)
				{
					PlayerController.AddRuby(m_RubyCount);
				}
				m_Text.SetTextByKeyString(paid ? "ADDRUBY_PAID" : "ADDRUBY_UNPAID");
			});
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
