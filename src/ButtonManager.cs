using UnityEngine;

/// <summary>
/// A button: a touch on its collider sends the named methods to Target with the button as argument
/// (began, moved, ended), and its Animation plays "Press" and "Release".
/// </summary>
public class ButtonManager : MonoBehaviour
{
	public GameObject Target;
	public string MethodToInvoke = string.Empty;
	public string MethodToMoved = string.Empty;
	public string MethodToEnded = "ButtonReleased";

	public void OnTouchBeganCallBack()
	{
		Send(MethodToInvoke);
	}

	public void OnTouchMoveCallBack()
	{
		Send(MethodToMoved);
	}

	public void OnTouchEndCallBack()
	{
		Send(MethodToEnded);
	}

	public void StartAnimation(string clipName)
	{
		if (animation != null && animation[clipName] != null)
			animation.Play(clipName);
	}

	void Send(string method)
	{
		if (Target != null && !string.IsNullOrEmpty(method))
			Target.SendMessage(method, this, SendMessageOptions.DontRequireReceiver);
	}
}
