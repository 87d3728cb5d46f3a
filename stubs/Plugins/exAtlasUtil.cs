// Stands in for ex2D's atlas utilities: the element an atlas holds at an index.
namespace ex2D.Util {
	public static class exAtlasUtil {
		public static exAtlas.Element GetElement(exAtlas atlas, int index) {
			if (atlas == null || atlas.elements == null || index < 0 || index >= atlas.elements.Length) return null;
			return atlas.elements[index];
		}
	}
}
