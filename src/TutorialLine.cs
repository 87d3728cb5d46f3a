using UnityEngine;

/// <summary>
/// The tutorial guide line; StopTutorial holds tutorials back (the boot sets it).
/// </summary>
public class TutorialLine : MonoBehaviour
{
	public static bool StopTutorial;

	// Held while the news is open.
	public static bool StopTutorialByNews;
}
