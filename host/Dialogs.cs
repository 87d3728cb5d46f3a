// The dialogs and panels of the scene "game" as the inspector holds them: OK, news, the storage shutter with a stock box
// and its meter. They join the UI's dialog list.
using UnityEngine;
using static BootScene;

public static class Dialogs
{
	public static void Build()
	{
		Transform ui = Node("Dialogs", null).transform;

		GameObject ok = Dialog("DialogOk", ui, typeof(OkDialog));
		ok.GetComponent<OkDialog>().Text = Text("Text", ok.transform, null);
		Button("CloseButton", ok.transform, ok, "OK");

		GameObject news = Dialog("DialogNews", ui, typeof(NewsDialog));
		news.GetComponent<NewsDialog>().m_WebViewViewportLandscape = new MarginSet { left = 0.05f, top = 0.15f, right = 0.05f, bottom = 0.2f };
		Button("CloseButton", news.transform, news, "CLOSE");
		using (Resources.BuildingAssets())
			Resources.Register("Prefabs/DialogNewsStarParticles", Node("DialogNewsStarParticles", null, typeof(ParticleSystem)));

		GameObject shutter = Node("ShutterParent", null, typeof(ShutterParentManager));
		StrageMeterAnimation meter = Node("StrageMeter", shutter.transform, typeof(StrageMeterAnimation)).GetComponent<StrageMeterAnimation>();
		meter.m_Sprite = Sprite("Meter", meter.transform).GetComponent<exSprite>();

		UIController.DialogList.AddRange(new[] { ok, news });
	}
}
