using System;
using System.Collections.Generic;

/// <summary>
/// The saved event currency: the count per string id.
/// </summary>
[Serializable]
public class NewEventCurrencyModel
{
	public Dictionary<string, int> data = new Dictionary<string, int>();
}
