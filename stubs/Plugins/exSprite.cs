// Stands in for ex2D's sprite: shows one element of an atlas, sized after it.
using UnityEngine;

public class exSprite : exSpriteBase {
	public void SetSprite(exAtlas atlas, int index, bool useTextureOffset) {
		this.atlas = atlas;
		this.index = index;
		var element = ex2D.Util.exAtlasUtil.GetElement(atlas, index);
		if (element != null) {
			width = element.width;
			height = element.height;
		}
	}
}
