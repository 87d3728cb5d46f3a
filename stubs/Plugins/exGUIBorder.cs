// Stands in for ex2D's border setting of a nine-sliced sprite (nothing is drawn, so it holds nothing).
using UnityEngine;

public class exGUIBorder : ScriptableObject {
}
