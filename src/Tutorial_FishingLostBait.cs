/*!
 @brief エサ切れのチュートリアル: エサ切れの注意を閉じたら終了
 */
public class Tutorial_FishingLostBait : TutorialBase
{
	public static void OnCloseCaution()
	{
		// Ends the running FishingLostBait tutorial; if it is not running, nothing happens.
		TutorialController.EndTutorial("FishingLostBait");
	}
}
