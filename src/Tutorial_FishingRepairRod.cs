/*!
 @brief 竿の修理のチュートリアル: 竿が壊れた注意を閉じたら終了
 */
public class Tutorial_FishingRepairRod : TutorialBase
{
	public static void OnCloseCaution()
	{
		// Ends the running FishingRepairRod tutorial; if it is not running, nothing happens.
		TutorialController.EndTutorial("FishingRepairRod");
	}
}
