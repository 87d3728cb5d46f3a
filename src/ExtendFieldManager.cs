using UnityEngine;

/*!
 @brief 拡張フィールド
 */
public class ExtendFieldManager : MonoBehaviour
{
}
