/*
 * Holds the created tutorials and ends them. End records the tutorial's name in PlayerPrefs and
 * saves it, then calls OnTutorialQuit and destroys the tutorial's object.
 */
using System.Collections.Generic;
using UnityEngine;

/*!
 @brief 動いているチュートリアルの列: 終わったものを記録して外す
 */
public class TutorialLine
{
	// 起動中は止める（起動が終わるか、未接続のお知らせを閉じると解ける）
	public static bool StopTutorial = false;

	// お知らせを開いている間は止める
	public static bool StopTutorialByNews = false;

	public readonly List<TutorialBase> Tutorials = new List<TutorialBase>();

	public List<TutorialBase> Running()
	{
		return Tutorials.FindAll(t => t.CurrentState == TutorialBase.State.RUNNING);
	}

	// 終了: 次からは IsTutorialEnd が真になる
	public void End(TutorialBase tutorial)
	{
		// A tutorial not in the list, such as one already ended, is ignored.
		if (!Tutorials.Remove(tutorial))
		{
			return;
		}
		tutorial.CurrentState = TutorialBase.State.NONE;
		PlayerPrefs.SetInt(TutorialController.END_KEY + tutorial.Name, 1);
		PlayerPrefs.Save();
		tutorial.OnTutorialQuit();
		Object.Destroy(tutorial.gameObject);
	}
}
