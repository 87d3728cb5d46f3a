// Stands in for ex2D's playing state of a sprite animation clip.
public class exSpriteAnimState {
	public exSpriteAnimClip clip;
	public string name;
	public float time;
	public int frame = -1;

	public exSpriteAnimState(exSpriteAnimClip clip) {
		this.clip = clip;
		name = clip.name;
	}
}
