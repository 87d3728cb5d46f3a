/*
 * Serializable reply holding a user id and a ruby count, which GetUserData reads.
 */
using System;

[Serializable]
public class UserDataModel
{
	public string userId;
	public int ruby;
}
