using UnityEngine;

/// <summary>
/// One wearable part of an order cat (head, eyes, mouth, or a special part shown as it leaves).
/// </summary>
public class CatOptionManager : MonoBehaviour
{
	public enum PartType
	{
		HEAD,
		EYE,
		MOUTH,
		SPECIAL
	}

	public enum SexType
	{
		FREE,
		MALE,
		FEMALE
	}

	public PartType m_OptionType;
	public SexType m_PartSexType;
	public float m_PartRate;
	public bool m_ViewSpecialFlag;

	/// <summary>
	/// Shows the part and plays the cat's motion on it; parts seen only from the front hide while the cat faces away.
	/// </summary>
	public void SetAnimation(bool isFront, string animationName)
	{
		gameObject.SetActive(isFront || m_OptionType == PartType.HEAD || m_OptionType == PartType.SPECIAL);
		exSpriteAnimation animation = GetComponent<exSpriteAnimation>();
		if (animation != null)
		{
			animation.Play(animationName);
		}
	}
}
