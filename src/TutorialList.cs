/*
 * Rows of tutorials to start. An UnlockShopLevel below zero skips the shop level check, and Delay
 * is the number of seconds to wait before the tutorial starts.
 */
using System.Collections.Generic;

/*!
 @brief チュートリアル一覧: 名前（クラス Tutorial_<Name>）と始まる条件
 */
public class TutorialList : DataClassBase
{
	public List<InnerClass> Param = new List<InnerClass>();

	[System.Serializable]
	public class InnerClass
	{
		public string Name;
		public int UnlockLevel;
		public int UnlockShopLevel;
		public float Delay;
		public int AkindoShopOpen;
	}
}
