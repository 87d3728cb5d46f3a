// Stands in for the app store's billing service: no purchase is ever paid.
using System;
using UnityEngine;

public static class Billing
{
	public static void Purchase(string productId, Action<bool> onResult)
	{
		Debug.Log("[billing] " + productId + " unpaid");
		onResult(false);
	}
}
