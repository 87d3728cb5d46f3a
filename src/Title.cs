using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The title: its objects, its UI with the start button (a tap sets StartGame), the shooting stars and the
/// title music.
/// </summary>
public class Title : MonoBehaviour
{
	public bool StartGame;

	public GameObject[] m_TitleObjects = new GameObject[0];
	public GameObject m_UI;
	public ParticleSystem m_ShootingStar;

	public void SetEnabledObject(bool active)
	{
		foreach (GameObject titleObject in m_TitleObjects)
			titleObject.SetActive(active);
	}

	public void OpenUI()
	{
		m_UI.SetActive(true);
	}

	public void CloseUI()
	{
		m_UI.SetActive(false);
	}

	public void PlayBGM()
	{
		SoundManager.GetInstance().PlayBGM(BGMClips.BGM_MainTitle);
	}

	public void StopShootingStarEmit()
	{
		m_ShootingStar.enableEmission = false;
	}

	/// <summary>Fades the title's sprites and the given ones out over time seconds.</summary>
	public IEnumerator Fadeout(float time, exSprite[] sprites)
	{
		List<exSprite> fading = new List<exSprite>(GetComponentsInChildren<exSprite>());
		fading.AddRange(sprites);
		for (float t = 0; t < time; t += Time.deltaTime)
		{
			SetAlpha(fading, 1 - t / time);
			yield return null;
		}
		SetAlpha(fading, 0);
	}

	static void SetAlpha(List<exSprite> sprites, float alpha)
	{
		foreach (exSprite sprite in sprites)
		{
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;
		}
	}

	public void ButtonReleased(ButtonManager iButton)
	{
		if (iButton.name == "StartButton")
			StartGame = true;
	}
}
