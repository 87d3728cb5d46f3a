/*
 * Keeps named integer counters in a dictionary, reached through the static sInstance that Awake
 * sets; a name that was never stored reads as 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's achievement counters, by name.
/// </summary>
public class AchievementController : MonoBehaviour
{
	public static AchievementController sInstance;

	public Dictionary<string, int> m_Counts = new Dictionary<string, int>();

	private void Awake()
	{
		sInstance = this;
	}

	public void CountUp(string name, int count)
	{
		// Adding to an unknown name starts from 0, so CountUp("a", 3) on an empty map stores 3.
		m_Counts[name] = GetCount(name) + count;
	}

	public void Overwrite(string name, int count)
	{
		m_Counts[name] = count;
	}

	public int GetCount(string name)
	{
		int count;
		return m_Counts.TryGetValue(name, out count) ? count : 0;
	}
}
