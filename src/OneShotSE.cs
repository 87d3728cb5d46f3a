using System;
using UnityEngine;

/// <summary>
/// Plays one clip (SE) on its AudioSource from its first frame; when the clip has ended it calls the complete
/// delegate and removes its object. A looping source plays until the object is destroyed.
/// </summary>
public class OneShotSE : MonoBehaviour
{
	public AudioClip SE;

	Action m_Complete;

	public void SetCompleteDelegate(Action complete)
	{
		m_Complete = complete;
	}

	void Start()
	{
		audio.clip = SE;
		audio.Play();
	}

	void Update()
	{
		if (audio.isPlaying)
			return;
		if (m_Complete != null)
			m_Complete();
		Destroy(gameObject);
	}
}
