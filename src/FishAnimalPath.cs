/*
 * Builds a wandering route from stored points, each one jittered along its fromCenter direction by
 * a random amount up to amplitude. The route starts at a random point and is reversed half the
 * time.
 */
using UnityEngine;

public class FishAnimalPath : MonoBehaviour {

    [SerializeField]
    public Vector3[] paths;
    [SerializeField]
    float amplitude;

    [HideInInspector]
    public Vector3[] innerPaths;
    [HideInInspector]
    public float pathLength;
    [HideInInspector]
    public Vector3[] fromCenter;

    public Vector3[] GetPath(float moveLength)
    {
        // Adds a margin over the needed loops; moveLength 25 with pathLength 10 gives ceil(2.7) =
        // 3 loops, which is 3 × paths.Length points.
        int loopCount = Mathf.CeilToInt(moveLength / pathLength + 0.2f);

        Vector3[] ret = new Vector3[paths.Length * loopCount];

        int startID = UnityEngine.Random.Range(0, paths.Length);


        for (int i = 0; i < ret.Length; i++)
        {
            // innerPaths and fromCenter must each have at least paths.Length entries.
            int realID = (i + startID) % paths.Length;

            ret[i] = _GetPoint(realID) + _FromCenter(realID) * UnityEngine.Random.Range(-amplitude, amplitude);
        }
        if (UnityEngine.Random.Range(0, 2) < 1)
        {
            System.Array.Reverse(ret);
        }

        return ret;
    }

    Vector3 _GetPoint(int i)
    {
        return innerPaths[i];
    }

    Vector3 _FromCenter(int i)
    {
        return fromCenter[i];
    }
}
