/*
 * Gathers child FishAnimalPath components on Awake and builds movement points from the first one
 * only.
 */
using UnityEngine;

public class FishAnimalController : MonoBehaviour {

    FishAnimalPath[] paths;
    public const float anchorOffsetZ = -0.1f;

    void Awake()
    {
        paths = GetComponentsInChildren<FishAnimalPath>();
    }

    public Vector3[] GetPath(float moveLength)
    {
        return paths[0].GetPath(moveLength);
    }
}
