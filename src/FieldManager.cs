using UnityEngine;

/*!
 @brief 畑
 */
public class FieldManager : MonoBehaviour
{
}
