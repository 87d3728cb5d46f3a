// The tutorial controller of the scene "game", holding the tutorial list read from data/TutorialList.json.
using System.IO;
using Nyanko;

public static class Tutorials
{
	public static void Build()
	{
		TutorialController controller = BootScene.Node("TutorialController", null, typeof(TutorialController)).GetComponent<TutorialController>();
		controller.m_TutorialList = JSONSerializer.Deserialize<TutorialList>(File.ReadAllText(Path.Combine(Program.DataPath, "TutorialList.json")));
	}
}
