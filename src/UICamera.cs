using UnityEngine;

public class UICamera {
	static Camera sCamera;

	// The camera of the scene object "UICamera".
	public static Camera Get() {
		if (sCamera == null) {
			sCamera = GameObject.Find("UICamera").camera;
		}
		return sCamera;
	}
}
