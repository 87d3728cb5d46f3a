using UnityEngine;

/*!
 @brief 島のネコ
 */
public class Character : MonoBehaviour
{
}
