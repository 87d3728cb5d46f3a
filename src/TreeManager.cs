using UnityEngine;

/*!
 @brief 木
 */
public class TreeManager : MonoBehaviour
{
}
