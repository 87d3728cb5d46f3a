// Stands in for ex2D's sprite base: atlas, sprite index, color and scale.
using UnityEngine;

public class exSpriteBase : exPlane {
	public exAtlas atlas;
	public int index = -1;
	public Color color = Color.white;
	public Vector2 scale = Vector2.one;

	public string spriteName {
		get {
			var element = ex2D.Util.exAtlasUtil.GetElement(atlas, index);
			return element != null ? element.name : null;
		}
	}
}
