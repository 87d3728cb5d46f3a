/// <summary>
/// A mutable pair of a key and a value, both public fields.
/// </summary>
public class Pair<TKey, TValue>
{
	public TKey Key;
	public TValue Value;

	public Pair(TKey key, TValue value)
	{
		Key = key;
		Value = value;
	}
}
