/*
 * Runs a fountain that several characters can use at once, one per entry point. Bit i of useBit
 * marks entryPoints[i] as taken. IsUsable claims a free entry near the character and returns a
 * RoutineParam holding its start point, mask and first move point. Finish clears that mask. The
 * ripple methods spawn a splash object under the fountain and play the ripple sound.
 */
using UnityEngine;

public class Fountain2 : DecopartsManager {
	public enum ActionType {
		Touch = 0,
		Sit = 1,
		Glad = 2
	}

	public enum MoveMethod{
		Walk = 0,
		Run,
		Jump
	}

	[SerializeField] public Vector3[] entryPoints = null;
	[SerializeField] public int[] firstMovePoint  = null;
	[SerializeField] private GameObject frolicRipple = null;
	[SerializeField] private Vector3 frolicRippleOffset;
	[SerializeField] private GameObject touchRipple = null;
	[SerializeField] private Vector3 touchRippleOffset;

	[SerializeField] public MovePoint[] movePoints = null;
	[SerializeField] public Action[] actions = null;

	private int useBit;
	private int allUseBit;
	
	[System.Serializable]
	public class MovePoint {
		public MoveMethod method;
		public Vector3 point;
		public bool exit;
		public System.Collections.Generic.List<int> moveRatio;
		public System.Collections.Generic.List<int> actionRatios;
	}
	
	[System.Serializable]
	public class Action {
		public Character.DIRECTION direction;
		public ActionType type;
		public float floatParam1;
		public float floatParam2;
		public Vector3 vectorParam1;
	}

	[System.Serializable]
    public class RoutineParam
    {
		public Vector3 entryPoint;
		public int useMask;
		
		public int movePointIndex;
    }

	public override Vector3[] GetEntryPoints()
	{
		return RevisionTurn(this.entryPoints);
	}

	public override bool IsBusy()
	{
		return this.useBit != 0;
	}

	public override bool IsAllBusy()
	{
		return this.useBit == this.allUseBit;
	}

	public override bool IsPlayingAnimation()
	{
		return this.useBit == this.allUseBit;
	}

	public override bool IsBusyByEntryPoint(int entryPointIndex)
	{
		return (1 << entryPointIndex & useBit) != 0;
	}

	public override bool IsAnimationEnable()
	{
		return this.useBit == 0;
	}
	
	public void CreateFrolicRipple(Character chara)
	{
		GameObject go = (GameObject)Instantiate(this.frolicRipple);
		go.transform.parent = this.transform;
		// The ripple becomes a child of the fountain and is placed at the character's world
		// position plus frolicRippleOffset.
		go.transform.position = chara.transform.position + this.frolicRippleOffset;
		EL_Singleton<SoundManager>.GetInstance().Play(SoundManager.SE.Ripple, -1);
	}

	public void CreateTouchRipple(Character chara)
	{
		GameObject go = (GameObject)Instantiate(this.touchRipple);
		go.transform.parent = this.transform;

		var position = chara.transform.position;
		// The offset is set up for a character left of the fountain; for one at or right of its x,
		// the offset's x is mirrored.
		if(chara.transform.localPosition.x < this.transform.localPosition.x)
		{
			position += this.touchRippleOffset;
		}
		else
		{
			position += Vector3.Scale(new Vector3(-1,1,1), this.touchRippleOffset);
		}

		go.transform.position = position;
		EL_Singleton<SoundManager>.GetInstance().Play(SoundManager.SE.Ripple, -1);
	}

	protected override void Awake() {
		base.Awake();
		// This sets every entry bit, e.g. 3 entry points give 0b111 = 7. IsAllBusy and
		// IsPlayingAnimation compare useBit to this value.
		this.allUseBit = (1 << entryPoints.Length) - 1;
	}

	public void Finish(RoutineParam param)
    {
		useBit &= ~param.useMask;
    }
	
	protected override Param IsUsable(Character chara)
	{
		if (this.IsAllBusy()) {
			return null;
		}
		
		// Here the character's offset is turned rather than the entry points, so the raw
		// entryPoints are compared directly.
		Vector3 pos = RevisionTurn(chara.transform.localPosition - this.transform.localPosition);

		for(int i=0; i<this.entryPoints.Length; i++)
		{
			var entryPoint = this.entryPoints[i];
			int mask = (1 << i);
				
			if ((mask & this.useBit) != 0)
			{
				continue;
			}
			
			if ((entryPoint - pos).sqrMagnitude > ENTRY_DISTANCE_LIMIT_SQR)
			{
				continue;
			}
				
			RoutineParam rtParam = new RoutineParam();
			
			rtParam.entryPoint = TransformPoint(entryPoint);
			rtParam.useMask = mask;
			// firstMovePoint is indexed in parallel with entryPoints and must have at least as
			// many items.
			rtParam.movePointIndex = this.firstMovePoint[i];
				
			useBit |= (1 << i);

			return CreateParam(CharacterState.Decoparts_Fountain2, rtParam);
		}
		return null;
	}
}
