/*
 * Lets a single character water a flower from one of its entry points. The used flag blocks every
 * other character until Finish is called, and IsUsable picks the first entry point within reach.
 */
using System;
using UnityEngine;

public class Flower : DecopartsManager
{
	public class RoutineParam
	{
		public Vector3 entryPoint;
		public Vector3 wateringPoint;
	}

	[SerializeField]
	public float wateringParsent = 0.5f;
	[SerializeField]
	public Vector3[] entryPoints = 
		new Vector3[]{
			new Vector3(-2f, 1f, -0.01f),
			new Vector3( 2f, 1f, -0.01f)
		};
	[SerializeField]
	public Vector3[] wateringPoints = 
		new Vector3[]{
			new Vector3(-1.6f, 1f, -0.01f),
			new Vector3( 1.6f, 1f, -0.01f)
		};

	private bool used;

	protected override void Awake()
	{
		base.Awake();
		this.used = false;
	}

	public override bool IsBusy()
	{
		return this.used;
	}

	public override bool IsAllBusy()
	{
		return this.used;
	}

	public override bool IsBusyByEntryPoint(int entryPointIndex)
	{
		return IsAllBusy();
	}

	public override Vector3[] GetEntryPoints()
	{
		return RevisionTurn(this.entryPoints);
	}

	public void Finish()
	{
		this.used = false;
	}

	protected override Param IsUsable(Character chara)
	{
		Vector3 pos = chara.transform.localPosition - this.transform.localPosition;

		if(this.used) return null;

		// This random gate runs before the distance check. Random.value lies in 0..1, so with
		// wateringParsent 0.5 about half the calls return null even when the flower is free.
		if(UnityEngine.Random.value > this.wateringParsent) return null;

		for(int i=0; i<this.entryPoints.Length; i++)
		{
			Vector3 entryPoint = RevisionTurn(this.entryPoints[i]);
			if((entryPoint - pos).sqrMagnitude > ENTRY_DISTANCE_LIMIT_SQR) continue;

			this.used = true;

			RoutineParam rtParam = new RoutineParam();
			// wateringPoints is indexed in parallel with entryPoints, so it needs at least as many
			// items.
			rtParam.wateringPoint = RevisionTurn(this.wateringPoints[i]);
			rtParam.entryPoint = entryPoint;

			return CreateParam(CharacterState.Decoparts_Flower, rtParam);
		}
		return null;
	}
}
