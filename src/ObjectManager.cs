using UnityEngine;

/*!
 @brief マップに置いたもの
 */
public class ObjectManager : MonoBehaviour
{
}
