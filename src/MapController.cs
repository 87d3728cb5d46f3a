using System.Collections.Generic;
using UnityEngine;

public class MapController : MonoBehaviour
{
	/// <summary>
	/// The objects placed on the field, one cell each.
	/// </summary>
	public static List<Grid> m_MapGrid = new List<Grid>();

	public class Grid
	{
		public int m_ObjectType;
	}
}
