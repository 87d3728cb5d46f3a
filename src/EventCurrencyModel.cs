using System;
using System.Collections.Generic;

/// <summary>
/// The saved event currency (old form): the count per int id.
/// </summary>
[Serializable]
public class EventCurrencyModel
{
	public Dictionary<int, int> data = new Dictionary<int, int>();
}
