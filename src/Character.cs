/*
 * While m_State is None, Update polls every DecopartsManager in the scene. Once m_NextUseTime has
 * passed, it starts _Use with the first param one offers; otherwise it walks toward a random map
 * cell. _Use sets m_State from the param, so Update does nothing until the routine ends. It then
 * resets the state and waits m_UseInterval seconds before the next use. Each routine moves the cat
 * by chaining _MoveTo coroutines and ends by calling its decoration's Finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cat on the field: while idle it walks about the field from cell to cell and takes a use from a free
/// decoration near it, runs its routine and calls the decoration's Finish.
/// </summary>
public class Character : MonoBehaviour {
	public enum DIRECTION {
		LEFT = 0,
		RIGHT = 1
	}

	[SerializeField] private float m_Speed = 2.0f;
	[SerializeField] private float m_UseInterval = 10.0f;
	[SerializeField] private float m_WateringTime = 3.0f;

	public CharacterState m_State = CharacterState.None;
	/// <summary>
	/// Time.time before which no decoration is used; it starts at 0, so a new cat may use one at
	/// once.
	/// </summary>
	private float m_NextUseTime;
	/// <summary>
	/// Starts at the zero vector, so a cat placed elsewhere first walks to the origin before
	/// picking a random cell.
	/// </summary>
	private Vector3 m_WalkPoint;

	void Update() {
		if (this.m_State != CharacterState.None) {
			return;
		}
		foreach (DecopartsManager deco in FindObjectsOfType(typeof(DecopartsManager))) {
			// The time check is inside the loop, so no decoration is asked before the interval
			// ends; busy ones are skipped.
			if (Time.time < this.m_NextUseTime || deco.IsAllBusy()) {
				continue;
			}
			DecopartsManager.Param param = deco.GetUseParam(this);
			if (param != null) {
				StartCoroutine(this._Use(param));
				// Returning skips this frame's walking step, since the routine now moves the cat.
				return;
			}
		}
		// Exact equality works because MoveTowards lands exactly on the target once it is within
		// one step.
		if (this.transform.localPosition == this.m_WalkPoint) {
			// Picks any cell index from 0 to Width*Height-1, because the int Random.Range excludes
			// its upper bound.
			this.m_WalkPoint = MapController.GetPositionByMapID(Random.Range(0, MapController.m_Width * MapController.m_Height));
		}
		this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, this.m_WalkPoint, this.m_Speed * Time.deltaTime);
	}

	IEnumerator _Use(DecopartsManager.Param param) {
		this.m_State = param.state;
		switch (param.state) {
		case CharacterState.Decoparts_Fountain2:
			yield return StartCoroutine(this._Fountain2((Fountain2)param.decoparts, (Fountain2.RoutineParam)param.routineParam));
			break;
		case CharacterState.Decoparts_Fountain3:
			yield return StartCoroutine(this._Fountain3((Fountain3)param.decoparts, (Fountain3.RoutineParam)param.routineParam));
			break;
		case CharacterState.Decoparts_FirePlace:
			yield return StartCoroutine(this._FirePlace((FirePlace)param.decoparts, (FirePlace.RoutineParam)param.routineParam));
			break;
		case CharacterState.Decoparts_Flower:
			yield return StartCoroutine(this._Flower((Flower)param.decoparts, (Flower.RoutineParam)param.routineParam));
			break;
		}
		// The state is reset only after the routine has finished; a state with no case ends at
		// once.
		this.m_State = CharacterState.None;
		this.m_NextUseTime = Time.time + this.m_UseInterval;
	}

	IEnumerator _MoveTo(Vector3 point, float speed) {
		while (this.transform.localPosition != point) {
			this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, point, speed * Time.deltaTime);
			yield return null;
		}
	}

	// Index drawn by weight.
	static int _Lot(List<int> ratios) {
		// Example: ratios {2,3} give a total of 5, and a roll of 3 becomes 1 after 2, then -2
		// after 3, so index 1. An empty list or an all-zero total returns 0.
		int total = 0;
		foreach (int ratio in ratios) {
			total += ratio;
		}
		int value = Random.Range(0, total);
		for (int i = 0; i < ratios.Count; i++) {
			value -= ratios[i];
			if (value < 0) {
				return i;
			}
		}
		return 0;
	}

	IEnumerator _Fountain2(Fountain2 deco, Fountain2.RoutineParam param) {
		yield return StartCoroutine(this._MoveTo(param.entryPoint, this.m_Speed));
		int index = param.movePointIndex;
		while (true) {
			Fountain2.MovePoint point = deco.movePoints[index];
			// Move speed rises with the point's method: m_Speed times one plus its int value.
			yield return StartCoroutine(this._MoveTo(deco.TransformPoint(point.point), this.m_Speed * (1 + (int)point.method)));
			if (point.exit) {
				break;
			}
			// Draws the action by the point's actionRatios, and later the next point by its
			// moveRatio.
			Fountain2.Action action = deco.actions[_Lot(point.actionRatios)];
			if (action.type == Fountain2.ActionType.Touch) {
				deco.CreateTouchRipple(this);
			} else if (action.type == Fountain2.ActionType.Glad) {
				deco.CreateFrolicRipple(this);
			}
			// Sit waits a random time between the two params; every other action waits
			// floatParam1.
			yield return new WaitForSeconds(action.type == Fountain2.ActionType.Sit ? Random.Range(action.floatParam1, action.floatParam2) : action.floatParam1);
			index = _Lot(point.moveRatio);
		}
		// Reached only by leaving through an exit point.
		deco.Finish(param);
	}

	IEnumerator _Fountain3(Fountain3 deco, Fountain3.RoutineParam param) {
		yield return StartCoroutine(this._MoveTo(param.entryPoint, this.m_Speed));
		yield return StartCoroutine(this._MoveTo(param.middlePoint, this.m_Speed));
		yield return new WaitForSeconds(param.actionStartTiming);
		// The jump to the action point takes actionTime.
		float jumpSpeed = Vector3.Distance(param.middlePoint, param.actionPoint) / Mathf.Max(param.actionTime, Time.deltaTime);
		// Dividing by at least deltaTime keeps a zero actionTime from dividing by zero; for
		// example, distance 2 over 0.5 s gives speed 4, also used for the jump back.
		yield return StartCoroutine(this._MoveTo(param.actionPoint, jumpSpeed));
		GameObject ripple = null;
		if (param.actionType == Fountain3.ActionType.PlayInPool && param.ripple != null) {
			// Made only for PlayInPool with a prefab set; it is parented to the decoration and
			// destroyed after the sit.
			ripple = (GameObject)Instantiate(param.ripple, this.transform.position, Quaternion.identity);
			ripple.transform.parent = deco.transform;
		}
		yield return new WaitForSeconds(Random.Range(param.minSitTime, param.maxSitTime));
		if (ripple != null) {
			Destroy(ripple);
		}
		yield return StartCoroutine(this._MoveTo(param.middlePoint, jumpSpeed));
		yield return StartCoroutine(this._MoveTo(param.entryPoint, this.m_Speed));
		deco.Finish(param.useFlag);
	}

	// The fireplace and the flower bed give their points from the decoration's position.
	IEnumerator _FirePlace(FirePlace deco, FirePlace.RoutineParam param) {
		Vector3 origin = deco.transform.localPosition;
		yield return StartCoroutine(this._MoveTo(origin + param.entryPoint, this.m_Speed));
		yield return StartCoroutine(this._MoveTo(origin + param.sitPoint, this.m_Speed));
		// sleepPro is a percent, compared against an int roll from 0 to 99.
		float time = Random.Range(param.minActionTime, param.maxActionTime);
		// A cat that falls asleep stays twice as long.
		if (Random.Range(0, 100) < param.sleepPro) {
			time *= 2;
		}
		yield return new WaitForSeconds(time);
		yield return StartCoroutine(this._MoveTo(origin + param.entryPoint, this.m_Speed));
		deco.Finish(param.useMask);
	}

	IEnumerator _Flower(Flower deco, Flower.RoutineParam param) {
		Vector3 origin = deco.transform.localPosition;
		yield return StartCoroutine(this._MoveTo(origin + param.entryPoint, this.m_Speed));
		yield return StartCoroutine(this._MoveTo(origin + param.wateringPoint, this.m_Speed));
		// The watering wait comes from m_WateringTime, not from the param.
		yield return new WaitForSeconds(this.m_WateringTime);
		deco.Finish();
	}
}
