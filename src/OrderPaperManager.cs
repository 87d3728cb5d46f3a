/*
 * Carries a public m_OrderId on a GameObject; Start and Update are empty, so the component does
 * nothing per frame and only stores that id.
 */
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////
// 
//  MENU___OrderPaperManager
// 
////////////////////////////////////////////////////////////////////////////////
public class OrderPaperManager : MonoBehaviour
{
	public int m_OrderId;
	
	#region build-in methods
	
	//==============================
	/*! @brief     最初の1フレーム目に呼ばれる
		@param     
		@retval    
	 */
	void Start()
	{
	}
	
	//==============================
	void Update()
	{
	}
	#endregion
}
