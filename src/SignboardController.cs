using UnityEngine;

/// <summary>
/// The fishing event's signboard: its parts show while the event runs.
/// </summary>
public class SignboardController : MonoBehaviour
{
	public void SetEnabledAllChildren(bool enabled)
	{
		foreach (Transform child in transform)
			child.gameObject.SetActive(enabled);
	}

	public void SetEnabledParticle(bool enabled)
	{
		foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
			particle.enableEmission = enabled;
	}
}
