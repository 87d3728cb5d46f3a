/*
 * A serializable model holding the single flag isRecommendedAdvancedUser.
 */
using System;

[Serializable]
public class RegisterModel
{
	public bool isRecommendedAdvancedUser;
}
