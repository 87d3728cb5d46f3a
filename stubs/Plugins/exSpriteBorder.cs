// Stands in for ex2D's nine-sliced sprite: an atlas element stretched to its own width and height.
using UnityEngine;

public class exSpriteBorder : exSpriteBase {
	public exGUIBorder guiBorder;

	public void SetBorder(exGUIBorder border, exAtlas atlas, int index) {
		guiBorder = border;
		this.atlas = atlas;
		this.index = index;
	}
}
