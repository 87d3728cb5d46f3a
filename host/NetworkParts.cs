// The network's parts of the "Boot" scene: the icon shown while API requests run (the boot's NetworkIcon),
// HTTPRequest2 holding it, and the network error and no-connection dialogs under the UI.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the Boot scene's network parts. It turns the boot's NetworkIcon object into a NetworkIcon
/// component with a text and a looping icon, and gives that object to a new HTTPRequest2. It then
/// makes the network error and no-connection dialogs under the UI camera and appends both to the
/// dialog array of the UIController found under it. BootScene.Build calls this last, after the
/// UIController and the icon object exist.
/// </summary>
public static class NetworkParts
{
	public static void Build(Transform ui, GameObject icon)
	{
		// The component is added to the object the boot already holds, not to a new one.
		NetworkIcon networkIcon = icon.AddComponent<NetworkIcon>();
		networkIcon.m_NetworkingText = BootScene.Text("Text", icon.transform, null);
		networkIcon.m_IconAnimation = Animation("Icon", icon.transform, "runFlont");
		BootScene.Node("HTTPRequest2", null, typeof(HTTPRequest2)).GetComponent<HTTPRequest2>().m_NetworkIcon = icon;

		GameObject error = BootScene.Dialog("DialogNetworkError", ui, typeof(NetworkErrorDialog));
		NetworkErrorDialog dialog = error.GetComponent<NetworkErrorDialog>();
		dialog.m_MainText = BootScene.Text("Text", error.transform, null);
		dialog.m_ErrorCordText = BootScene.Text("ErrorCode", error.transform, null);
		dialog.m_IconAnimation = Animation("Icon", error.transform, "waitflont");
		BootScene.Button("CloseButton", error.transform, error, "CLOSE");

		GameObject offline = BootScene.Dialog("DialogNetworkNoConnection", ui, typeof(NetworkNoConnectionDialog));
		NetworkNoConnectionDialog notice = offline.GetComponent<NetworkNoConnectionDialog>();
		notice.m_MainText = BootScene.Text("Text", offline.transform, null);
		notice.m_RubyObject = BootScene.Node("Ruby", offline.transform);
		notice.m_LoginBonusObject = BootScene.Node("LoginBonus", offline.transform);
		notice.m_TwitterObject = BootScene.Node("Twitter", offline.transform);
		notice.m_RubyText = BootScene.Text("Text", notice.m_RubyObject.transform, null);
		notice.m_LoginBonusText = BootScene.Text("Text", notice.m_LoginBonusObject.transform, null);
		notice.m_TwitterText = BootScene.Text("Text", notice.m_TwitterObject.transform, null);
		BootScene.Button("CloseButton", offline.transform, offline, "CLOSE");
		UIController controller = ui.GetComponentInChildren<UIController>();
		// The array is rebuilt from a list holding the existing dialogs first, then error and
		// offline, so Boot's array becomes advanced, error, offline.
		controller.m_Dialogs = new List<GameObject>(controller.m_Dialogs) { error, offline }.ToArray();
	}

	/// <summary>A sprite animation holding one looping clip.</summary>
	static exSpriteAnimation Animation(string name, Transform parent, string clipName)
	{
		exSpriteAnimClip clip = ScriptableObject.CreateInstance<exSpriteAnimClip>();
		clip.name = clipName;
		clip.wrapMode = WrapMode.Loop;
		// The single frame sets only its 0.5 s length, with no atlas or index.
		clip.frameInfos.Add(new exSpriteAnimClip.FrameInfo { length = 0.5f });
		exSpriteAnimation animation = BootScene.Node(name, parent, typeof(exSpriteAnimation)).GetComponent<exSpriteAnimation>();
		animation.animations.Add(clip);
		return animation;
	}
}
