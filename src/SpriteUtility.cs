/*
 * Resolves item sprites to an atlas and frame index, applies them to exSprite objects, and caches
 * each lookup. GetItemFromSpriteName maps a sprite name back to an item through the number after
 * "Item". Both setters search GameController.sInstance.itemAtlasList in order and use the first
 * atlas holding the name. Only hits are cached, so a miss is searched again on every call and
 * leaves the sprite unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class SpriteUtility {
	private class SpriteInfo {
		public exAtlas atlas;
		public int index;
	}
	/// <summary>
	/// Entries are only added and never removed, one cache per lookup key.
	/// </summary>
	private static Dictionary<ItemList, SpriteInfo> spriteInfoCache = new Dictionary<ItemList, SpriteInfo>();
	private static Dictionary<string, SpriteInfo> spriteInfoCacheFromName = new Dictionary<string, SpriteInfo>();
	// ItemXXXX参照しているアイテムを取得
	public static ItemList GetItemFromSpriteName(string name) {
		if (string.IsNullOrEmpty(name)) return ItemList.NONE;

		int index = name.IndexOf("Item");
		if (index == -1) return ItemList.NONE;

		// Takes everything after the first "Item", so "UI_Item0012" gives 12; any non-digit text
		// after the number makes int.Parse throw.
		int itemId = int.Parse(name.Substring(index + 4));
		return GameController.GetItemParamByObjectId(itemId).ObjectName;
	}
	// スプライト名からアイテムスプライトをセット
	public static void SetSpriteFromName(exSprite sprite, string name, ItemMaterialType materialType = ItemMaterialType.Default) {
		SpriteInfo info = null;
		if (!spriteInfoCacheFromName.TryGetValue(name, out info)) {
			//名前からアトラスを探す
			foreach (var atlas in GameController.sInstance.itemAtlasList) {
				var index = atlas.GetIndexByName(name);
				if (index != -1) {
					info = new SpriteInfo();
					info.atlas = atlas;
					info.index = index;
					spriteInfoCacheFromName.Add(name, info);
					break;
				}
			}
		}

		// 名前が割り振れない場合は表示しない
		if (info != null) {
			sprite.SetSprite(info.atlas, info.index, false);
			var renderer = sprite.GetComponent<MeshRenderer>();
			if (renderer != null) {
				Material mat = null;
				switch (materialType) {
				case ItemMaterialType.SimpleColor:
					// Uses the material named after the atlas plus "_SimpleColor", e.g.
					// "Atlas1_SimpleColor"; if none exists, the atlas material is used below.
					mat = GameController.sInstance.itemSimpleColorMaterialList.FirstOrDefault(c => c.name == info.atlas.name + "_SimpleColor");
					break;
				}
				renderer.material = mat != null ? mat : info.atlas.material;
			}
		}
	}

	// アイテムスプライトをセット
	public static void SetItemSprite(exSprite sprite, ItemList item, ItemMaterialType materialType = ItemMaterialType.Default) {
		if (item == ItemList.NONE) return;

		SpriteInfo info = null;
		if (!spriteInfoCache.TryGetValue(item, out info)) {
			var itemId = GameController.GetItemParam(item).ObjectId;
			// D4 zero-pads the id, so 7 becomes "0007" and the candidates are "Item0007" then
			// "item0007"; the capitalised name wins when both exist.
			var itemIdStr = string.Format("{0:D4}",itemId);
			var candidates = new string[]{
				"Item" + itemIdStr,
				"item" + itemIdStr
			};
			foreach (var candidate in candidates) {
				//名前からアトラスを探す
				foreach (var atlas in GameController.sInstance.itemAtlasList) {
					var index = atlas.GetIndexByName(candidate);
					if (index != -1) {
						info = new SpriteInfo();
						info.atlas = atlas;
						info.index = index;
						spriteInfoCache.Add(item, info);
						// The goto leaves both loops at the first match.
						goto SEARCH_ATLAS_END;
					}
				}
			}
			SEARCH_ATLAS_END:;
		}

		// どのアトラスでも名前が割り振れない場合は表示しない
		if (info != null) {
			sprite.SetSprite(info.atlas, info.index, false);
			var renderer = sprite.GetComponent<MeshRenderer>();
			if (renderer != null) {
				Material mat = null;
				switch (materialType) {
				case ItemMaterialType.SimpleColor:
					mat = GameController.sInstance.itemSimpleColorMaterialList.FirstOrDefault(c => c.name == info.atlas.name + "_SimpleColor");
					break;
				}
				renderer.material = mat != null ? mat : info.atlas.material;
			}
		}
	}
}
