/*
 * Serializable reply that carries only a status string.
 */
using System;

[Serializable]
public class UserSettingCheckPasswordModel
{
	public string status;
}
