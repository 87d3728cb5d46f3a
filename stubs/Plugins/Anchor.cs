// Stands in for ex2D's anchor setting of a plane (where its size grows from).
namespace ex2D {
	public enum Anchor { TopLeft, TopCenter, TopRight, MidLeft, MidCenter, MidRight, BotLeft, BotCenter, BotRight }
}
