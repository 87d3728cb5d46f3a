// The tutorial controller of the scene "game", holding the tutorial list read from data/TutorialList.json.

public static class Tutorials
{
	public static void Build()
	{
		TutorialController controller = BootScene.Node("TutorialController", null, typeof(TutorialController)).GetComponent<TutorialController>();
		controller.m_TutorialList = (TutorialList)BootScene.Table("TutorialList");
	}
}
