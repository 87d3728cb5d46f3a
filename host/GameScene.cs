// The scene "game" as the inspector holds it. Each part of the game adds its builder call in Build.
using UnityEngine;

public static class GameScene
{
	public static void Register()
	{
		Application.RegisterScene("game", Build);
	}

	static void Build()
	{
		BootScene.Node("GameController", null, typeof(GameController));
		OrderShop.Build();
		Events.Build();
		Dialogs.Build();
		Tutorials.Build();
		Field.Build();
	}
}
