using System;
using UnityEngine;

public class FlowerBedSettingsUtil : Singleton<FlowerBedSettingsUtil> {
	const string BUTTERFLY_DAY_KEY = "ButterflyDay";
	const string BUTTERFLY_COUNT_KEY = "ButterflyDayCount";

	// Butterflies that have come today.
	public int GetButterflyDayCount() {
		return PlayerPrefs.GetString(BUTTERFLY_DAY_KEY) == _Today() ? PlayerPrefs.GetInt(BUTTERFLY_COUNT_KEY) : 0;
	}

	public void AddButterflyDayCount() {
		PlayerPrefs.SetInt(BUTTERFLY_COUNT_KEY, GetButterflyDayCount() + 1);
		PlayerPrefs.SetString(BUTTERFLY_DAY_KEY, _Today());
	}

	static string _Today() {
		return DateTime.Now.ToString("yyyyMMdd");
	}
}
