using UnityEngine;

public class DecopartsManager : MonoBehaviour {
	public class Param {
		public CharacterState state;
		public object routineParam;
		public DecopartsManager decoparts;
	}

	protected const float ENTRY_DISTANCE_LIMIT_SQR = 1.0f;

	public bool m_Turned;

	private ObjectAnimationManager m_ObjectAnimation;

	protected virtual void Awake() {
		this.m_ObjectAnimation = GetComponent<ObjectAnimationManager>();
	}

	protected virtual void Update() {
	}

	// After the sprite animation has stepped, its followers take the frame.
	void LateUpdate() {
		if (this.m_ObjectAnimation != null) {
			this.m_ObjectAnimation.Sync();
		}
	}

	public virtual Vector3[] GetEntryPoints() { return new Vector3[0]; }
	public virtual bool IsBusy() { return false; }
	public virtual bool IsAllBusy() { return false; }
	public virtual bool IsPlayingAnimation() { return false; }
	public virtual bool IsBusyByEntryPoint(int entryPointIndex) { return false; }
	public virtual bool IsAnimationEnable() { return true; }

	/// <summary>
	/// Returns the use a character near an entry point is given, or null; the place it names is
	/// held until the character calls the decoration's Finish.
	/// </summary>
	public Param GetUseParam(Character chara) {
		return IsUsable(chara);
	}

	protected virtual Param IsUsable(Character chara) {
		return null;
	}

	protected Param CreateParam(CharacterState state, object routineParam) {
		Param param = new Param();
		param.state = state;
		param.routineParam = routineParam;
		param.decoparts = this;
		return param;
	}

	public bool IsTurned() {
		return this.m_Turned;
	}

	// A turned placement is the unturned one mirrored in x.
	public Vector3 RevisionTurn(Vector3 point) {
		return this.m_Turned ? new Vector3(-point.x, point.y, point.z) : point;
	}

	public Vector3[] RevisionTurn(Vector3[] points) {
		Vector3[] ret = new Vector3[points.Length];
		for (int i = 0; i < points.Length; i++) {
			ret[i] = RevisionTurn(points[i]);
		}
		return ret;
	}

	// Decoration space to the space characters walk in (the decoration's parent).
	public Vector3 TransformPoint(Vector3 point) {
		return this.transform.localPosition + RevisionTurn(point);
	}
}
