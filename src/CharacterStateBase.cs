using UnityEngine;

public class CharacterStateBase
{
	/// <summary>
	/// A field position with its depth taken from its height, so lower objects are drawn in front.
	/// </summary>
	public static Vector3 NormalizePosition(Vector3 position)
	{
		return new Vector3(position.x, position.y, position.y);
	}
}
