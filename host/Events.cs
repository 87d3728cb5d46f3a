// The event objects of the scene "game" as the inspector holds them: the event controller, the fishing place's
// signboard (hidden until the fishing event shows it), the UI's event currency counter and the shop's badge.
using UnityEngine;
using static BootScene;

public static class Events
{
	public static void Build()
	{
		Node("EventController", null, typeof(EventController));

		FishingController fishing = Node("FishingController", null, typeof(FishingController)).GetComponent<FishingController>();
		GameObject sign = Node("SignBoard", fishing.transform, typeof(SignboardController));
		sign.transform.position = new Vector3(30, 10, 0);
		Sprite("Board", sign.transform).SetActive(false);
		Node("Sparkle", sign.transform, typeof(ParticleSystem)).SetActive(false);
		fishing.m_SignBoard = sign.transform;

		Transform ui = UIController.sInstance.transform;
		EventCurrencyCounterManager counter = Node("EventCurrencyCounter", ui, typeof(EventCurrencyCounterManager)).GetComponent<EventCurrencyCounterManager>();
		counter.m_Text = Text("Count", counter.transform, null);
		UIController.sInstance.m_ShopSnoopyBadge = Sprite("ShopSnoopyBadge", ui);
		UIController.sInstance.m_ShopSnoopyBadge.SetActive(false);
	}
}
