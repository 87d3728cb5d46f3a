using UnityEngine;

/// <summary>
/// A flower bed on the field (with its ObjectManager); butterflies come to these.
/// </summary>
public class FlowerBedManager : MonoBehaviour {
}
