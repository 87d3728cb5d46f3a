using UnityEngine;

/// <summary>
/// A cat-food can on the field. A tap asks the server what it holds and shows it in "DialogNekocanItem", which
/// removes the can once the reward is taken.
/// </summary>
public class CatFood : MonoBehaviour
{
	public static CatFood sInstance;

	void Awake()
	{
		sInstance = this;
	}

	public void ButtonReleased(ButtonManager iButton)
	{
		Singleton<HTTPRequest2>.I.RequestAPI<CatfoodGetItemModel>("/catfood/get", result => {
			if (result.GetItemType() == ItemList.COIN)
				PlayerController.AddMoney(result.count, true);
			UIController.OpenDialog("DialogNekocanItem");
			UIController.GetDialog<NekocanItemDialog>().SetItemInfo(result);
		}, UIController.OpenNetworkErrorDialog);
	}

	public void Remove()
	{
		Destroy(gameObject);
	}
}
