/*!
 @brief チュートリアルの出来事の種類
 */
public class Tutorial
{
	public enum PopupType
	{
	}

	public enum BuildingType
	{
	}

	public enum ButtonType
	{
		/// <summary>
		/// TutorialController.CatByebye passes this to each running tutorial's OnTapButton.
		/// </summary>
		BYEBYE,
	}
}
