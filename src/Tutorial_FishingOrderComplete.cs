/*!
 @brief 釣り注文のチュートリアル: 釣り注文を渡すか、そのネコに帰ってもらったら終了
 */
public class Tutorial_FishingOrderComplete : TutorialBase
{
	public static void OnFinishFishingOrder()
	{
		// Ends the running FishingOrderComplete tutorial; if it is not running, nothing happens.
		TutorialController.EndTutorial("FishingOrderComplete");
	}
}
