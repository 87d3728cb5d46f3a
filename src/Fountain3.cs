/*
 * Runs a fountain with one of two modes. With simultaneousUse off, one character at a time takes
 * the whole fountain. With it on, each entry point is a separate slot, and bit i of used marks
 * entryPoints[i]. IsUsable claims the first free slot in reach and packs that slot's data into a
 * RoutineParam; Finish clears the returned useFlag.
 */
using UnityEngine;

public class Fountain3 : DecopartsManager {
	public enum ActionType {
		SitAround = 0,
		PlayInPool = 1
	}

	[SerializeField] private bool simultaneousUse;
	[SerializeField] public Vector3[] entryPoints  = null;
	[SerializeField] public Vector3[] middlePoints = null;
	[SerializeField] public Vector3[] actionPoints = null;
	[SerializeField] private ActionType[] ActionTypes = null;
	[SerializeField] private float[] sitTimes = null;
	[SerializeField] private float[] sitStartTimings = null;
	[SerializeField] private float minSitTime  = 5.0f;
	[SerializeField] private float maxSitTime  = 10.0f;
	[SerializeField] private GameObject m_Ripple = null;
	private int used;
	[SerializeField] private CharacterState changeState = CharacterState.Decoparts_Fountain3;

    public class RoutineParam {
		public Vector3 entryPoint;
		public Vector3 middlePoint;
		public Vector3 actionPoint;
		public ActionType actionType;
		public float actionTime;
		public float actionStartTiming;
		public GameObject ripple;
		public int useFlag;
		public float minSitTime;
		public float maxSitTime;
	}

	public override Vector3[] GetEntryPoints()
	{
		return RevisionTurn(this.entryPoints);
	}

	public override bool IsBusy()
	{
		return this.used != 0;
	}

	public override bool IsAllBusy()
	{
		// Exclusive mode is full as soon as any bit is set. Shared mode is full only when every
		// entry bit is set, e.g. 0b111 = 7 for three entries.
		return (this.simultaneousUse == false && this.used != 0) || (this.simultaneousUse && this.used == ((1 << this.entryPoints.Length) - 1));
	}

	public override bool IsPlayingAnimation()
	{
		return (this.simultaneousUse) ? this.IsAllBusy() : this.IsBusy();
	}

	public override bool IsBusyByEntryPoint(int entryPointIndex)
	{
		return (this.simultaneousUse) ? ((1 << entryPointIndex & this.used) != 0) : this.used != 0;
	}

	protected override void Awake() {
		base.Awake();
		this.used = 0;
	}

	public void Finish(int useFlag) {
		this.used &= ~useFlag;
	}

	protected override Param IsUsable(Character chara) {
		if(!this.simultaneousUse && this.used != 0) return null;
		
		Vector3 pos = chara.transform.localPosition - this.transform.localPosition;

		for(int i=0; i<this.entryPoints.Length; i++)
		{
			// Distance is checked against the turned entry point, while the parameters below are
			// built from the raw points through TransformPoint.
			Vector3 entryPoint = RevisionTurn(this.entryPoints[i]);
			int mask = (1 << i);
			
			if((mask & this.used) != 0) continue;
			
			if ((entryPoint - pos).sqrMagnitude > ENTRY_DISTANCE_LIMIT_SQR) {
				continue;
			}
			
			this.used |= mask;

			RoutineParam rtParam = new RoutineParam();
			// middlePoints, actionPoints, ActionTypes, sitTimes and sitStartTimings are all
			// indexed by i, so each needs at least as many items as entryPoints.
			rtParam.entryPoint         = TransformPoint(this.entryPoints[i]);
			rtParam.middlePoint        = TransformPoint(this.middlePoints[i]);
			rtParam.actionPoint        = TransformPoint(this.actionPoints[i]);
			rtParam.actionType         = this.ActionTypes[i];
			rtParam.actionTime         = this.sitTimes[i];
			rtParam.actionStartTiming  = this.sitStartTimings[i];
			rtParam.ripple             = this.m_Ripple;
			rtParam.useFlag            = mask;
			rtParam.minSitTime         = this.minSitTime;
			rtParam.maxSitTime         = this.maxSitTime;

			return CreateParam(changeState, rtParam);
		}
		return null;
	}
}
