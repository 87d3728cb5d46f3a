using UnityEngine;

/*!
 @brief 動物
 */
public class AnimalManager : MonoBehaviour
{
}
