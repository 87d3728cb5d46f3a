/*
 * Lets characters sit at a fireplace, one per seat. Occupied seats are bits in sits, where bit i
 * stands for entryPoints[i] and sitPoints[i]. IsUsable claims the first free seat near enough to
 * the character, and Finish releases it through the returned mask.
 */
using UnityEngine;

public class FirePlace : DecopartsManager {

	[SerializeField]
	private Vector3[] entryPoints;
	[SerializeField]
	private Vector3[] sitPoints;
	private int sits;
	[SerializeField]
	private CharacterState changeState = CharacterState.Decoparts_FirePlace;
	[SerializeField]
	private float sideSitTime = 0.8f;
	[SerializeField]
	private float sideSitStartTiming = 0.7f;
	[SerializeField]
	private float minSitTime = 5.0f;
	[SerializeField]
	private float maxSitTime = 10.0f;
	[SerializeField]
	private int sleepPro = 50;

	public class RoutineParam {
		public Vector3 entryPoint;
		public Vector3 sitPoint;
		public int useMask;
		public float minActionTime;
		public float maxActionTime;
		public int sleepPro;
	}

	public override Vector3[] GetEntryPoints()
	{
		return RevisionTurn(entryPoints);
	}

	public override bool IsBusy()
	{
		return sits != 0;
	}

	public override bool IsAllBusy()
	{
		// This sets one low bit per sit point. With 3 sit points the mask is 0b111 = 7, so the
		// fireplace is full only when every seat bit is set.
		int mask = (1 << this.sitPoints.Length) - 1;
		return (this.sits & mask) == mask;
	}

	public override bool IsBusyByEntryPoint(int entryPointIndex)
	{
		return (this.sits & (1 << entryPointIndex)) != 0;
	}

	public override bool IsPlayingAnimation()
	{
		return this.IsAllBusy();
	}

	protected override void Awake() {
		base.Awake();
		this.sits = 0;
	}

	public void Finish(int useMask) {
		this.sits &= ~useMask;
	}

	protected override Param IsUsable(Character chara) {
		Vector3 pos = chara.transform.localPosition - this.transform.localPosition;

		for(int i=0; i<this.entryPoints.Length; i++)
		{
			Vector3 entryPoint = RevisionTurn(this.entryPoints[i]);
			int mask = (1 << i);

			if ((this.sits & mask) != 0) {
				continue;
			}

			// Squared distances are compared, so no square root is needed; entries farther than
			// the limit are skipped.
			if ((entryPoint - pos).sqrMagnitude > ENTRY_DISTANCE_LIMIT_SQR) {
				continue;
			}

			RoutineParam rtParam = new RoutineParam();
			rtParam.entryPoint = entryPoint;
			rtParam.sitPoint = RevisionTurn(this.sitPoints[i]);
			rtParam.useMask = mask;
			rtParam.minActionTime = this.minSitTime;
			rtParam.maxActionTime = this.maxSitTime;
			rtParam.sleepPro = this.sleepPro;

			// The seat is claimed before returning, so later calls skip it until Finish clears
			// this mask.
			this.sits |= rtParam.useMask;

			return CreateParam(changeState, rtParam);
		}
		return null;
	}
}
