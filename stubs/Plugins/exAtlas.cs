// Stands in for ex2D's texture atlas: its named sprite elements (no texture is held).
using System;
using UnityEngine;

public class exAtlas : ScriptableObject {
	[Serializable]
	public class Element {
		public string name;
		public Rect coords;
		public float width;
		public float height;
	}

	public Element[] elements = new Element[0];
	public Material material;

	public int GetIndexByName(string name) {
		for (int i = 0; i < elements.Length; i++) {
			if (elements[i].name == name) return i;
		}
		return -1;
	}
}
