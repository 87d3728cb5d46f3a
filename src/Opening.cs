using System.Collections;
using UnityEngine;

/// <summary>
/// The opening: the picture story of a first play (each picture shown in turn) and the fall that leads
/// into the game (m_Fall drops by m_FallOffset into its place), with its progress from 0 to 1.
/// </summary>
public class Opening : MonoBehaviour
{
	public GameObject[] m_Pictures = new GameObject[0];
	public float m_PictureTime = 2.0f;

	public Transform m_Fall;
	public Vector3 m_FallOffset = new Vector3(0, 30, 0);
	public float m_FirstFallTime = 3.0f;
	public float m_FallTime = 2.0f;

	bool m_PictureStoryPlaying;
	bool m_Falling;
	float m_FallingProgress;
	Vector3 m_FallTo;

	public bool IsPictureStoryPlaying
	{
		get { return m_PictureStoryPlaying; }
	}

	public bool IsFalling
	{
		get { return m_Falling; }
	}

	public float FallingProgress
	{
		get { return m_FallingProgress; }
	}

	/// <summary>Readies the story: only its first picture shows.</summary>
	public void SetupPictureStory()
	{
		SetupFall();
		m_Pictures[0].SetActive(true);
	}

	public void SetupFall()
	{
		foreach (GameObject picture in m_Pictures)
			picture.SetActive(false);
		m_FallTo = m_Fall.localPosition;
		m_Fall.gameObject.SetActive(false);
		m_FallingProgress = 0;
	}

	public void PlayPictureStory()
	{
		StartCoroutine(_PictureStory());
	}

	public void PlayFall(bool firstPlay)
	{
		StartCoroutine(_Fall(firstPlay ? m_FirstFallTime : m_FallTime));
	}

	IEnumerator _PictureStory()
	{
		m_PictureStoryPlaying = true;
		foreach (GameObject picture in m_Pictures)
		{
			picture.SetActive(true);
			yield return new WaitForSeconds(m_PictureTime);
			picture.SetActive(false);
		}
		m_PictureStoryPlaying = false;
	}

	IEnumerator _Fall(float time)
	{
		m_Falling = true;
		m_Fall.gameObject.SetActive(true);
		for (float t = 0; t < time; t += Time.deltaTime)
		{
			m_FallingProgress = t / time;
			m_Fall.localPosition = Vector3.Lerp(m_FallTo + m_FallOffset, m_FallTo, m_FallingProgress);
			yield return null;
		}
		m_Fall.localPosition = m_FallTo;
		m_FallingProgress = 1;
		m_Falling = false;
	}
}
