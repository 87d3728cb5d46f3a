using UnityEngine;

/// <summary>
/// The tutorial guide line; StopTutorial holds tutorials back (the boot sets it).
/// </summary>
public class TutorialLine : MonoBehaviour
{
	public static bool StopTutorial;

	// Set while the news dialog holds tutorials back; cleared when it closes.
	public static bool StopTutorialByNews;
}
