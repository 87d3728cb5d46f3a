using UnityEngine;

/// <summary>
/// The sliding shutter over the shop's stock boxes: a dialog closes it for its time (AutoClose) and lets it
/// slide back when it closes (SetSlideParam); nothing reads its state, so it keeps none.
/// </summary>
public class ShutterParentManager : MonoBehaviour
{
	public void AutoClose(bool autoClose)
	{
	}

	public void SetSlideParam(bool slide)
	{
	}
}
