using UnityEngine;

/// <summary>
/// A part worn by the cat on an order slip: it loops the slip cat's waiting motion.
/// </summary>
public class CatOptionAnimationManager : MonoBehaviour
{
	public void SetAnimation()
	{
		exSpriteAnimation animation = GetComponent<exSpriteAnimation>();
		if (animation != null)
		{
			animation.Play("waitflont");
		}
	}
}
