/*
 * Shows local time on one or more flower clocks and chimes on the hour. Each hour and minute hand
 * is turned and scaled by its position on the dial. Update samples the time every fifth frame.
 * When the minute rolls from 59 to 0, _UpdateClock starts a coroutine that plays the time signal
 * once per hour of the 12-hour dial.
 */
using System;
using System.Collections;
using UnityEngine;

public class FlowerClock : DecopartsManager {
	[Serializable]
	private class Clock
	{
		public exSprite minuteHand;
		public exSprite hourHand;
	}

	[SerializeField]
	private SoundManager.SE timeSignalSE;
	[SerializeField]
	private float timeSignalInterval;
	[SerializeField]
	private Clock[] clocks;

	[SerializeField]
	private float m_MaxScale;
	[SerializeField]
	private float m_MinScale;

	private Quaternion eyeRotateLeft;
	private Quaternion eyeRotateRight;
	private int beforeMinute = -1;

	private void Start()
	{
		// Both rotations are the same 30 degree tilt about X; each hand's Z spin is applied after
		// it in _CalculateHandRotate.
		this.eyeRotateLeft  = Quaternion.Euler(30.0f, 0, 0) * Quaternion.Euler(0, 0, 0);
		this.eyeRotateRight = Quaternion.Euler(30.0f, 0, 0) * Quaternion.Euler(0, 0, 0);
	}

	private Quaternion _CalculateHandRotate(float angle, bool left)
	{
		return (left) ? this.eyeRotateLeft  * Quaternion.AngleAxis(angle, new Vector3(0,0, 1)) :
						this.eyeRotateRight * Quaternion.AngleAxis(angle, new Vector3(0,0, 1));
	}

	private void _UpdateClockAngle(float hAngle, float mAngle, Clock clock)
	{
		bool left = true;
		// 時計回りの回転に直す

		clock.hourHand.transform.localPosition = Vector3.zero;
		clock.hourHand.transform.localRotation = this._CalculateHandRotate(-hAngle, left);

		clock.minuteHand.transform.localPosition = Vector3.zero;
		clock.minuteHand.transform.localRotation = this._CalculateHandRotate(-mAngle, left);
	}

	private void _UpdateClockScale(int hour, int minute, Clock clock)
	{
		{
			// Minutes on the 12-hour dial, 0 to 719; the hour hand is largest at 6:00 and 18:00
			// (360) and smallest at noon and midnight.
			int total = (hour % 12)*60 + minute;

			if(total == 0)
			{
				clock.hourHand.scale = new Vector2(m_MinScale, m_MinScale);
			}
			else if(total == 360)
			{
				clock.hourHand.scale = new Vector2(m_MaxScale, m_MaxScale);
			}
			else if(total < 360)
			{
				float frate = (360f - total) / 360f;// 0 ~ 1
				float scale = Mathf.Lerp(this.m_MaxScale, this.m_MinScale, frate);
				clock.hourHand.scale = new Vector2(scale, scale);
			}
			else
			{
				// After 6:00 the scale shrinks again; at 11:59 (and 23:59) total is 719 and frate
				// is about 0.997, close to m_MinScale.
				float frate = (total - 360) / 360f;// 0 ~ 1
				float scale = Mathf.Lerp(this.m_MaxScale, this.m_MinScale, frate);
				clock.hourHand.scale = new Vector2(scale, scale);
			}
		}

		{
			if(minute == 0)
			{
				clock.minuteHand.scale = new Vector2(m_MinScale, m_MinScale);
			}
			else if(minute == 30)
			{
				clock.minuteHand.scale = new Vector2(m_MaxScale, m_MaxScale);
			}
			else if(minute < 30)
			{
				// The minute hand's scale peaks at minute 30 and shrinks toward 0 and 60. At
				// minute 15, frate is 0.5, giving the midpoint of the two scales.
				float frate = (30f - minute) / 30f;// 0 ~ 1
				float scale = Mathf.Lerp(this.m_MaxScale, this.m_MinScale, frate);
				clock.minuteHand.scale = new Vector2(scale, scale);
			}
			else
			{
				float frate = (minute - 30) / 30f;// 0 ~ 1
				float scale = Mathf.Lerp(this.m_MaxScale, this.m_MinScale, frate);
				clock.minuteHand.scale = new Vector2(scale, scale);
			}
		}
	}

	private IEnumerator _PlaySE(int count)
	{
		// At noon and midnight h % 12 is 0, so 12 chimes are played instead of none.
		if(count == 0) count = 12;
		for(int i=0; i<count; ++i)
		{
			EL_Singleton<SoundManager>.GetInstance().Play(this.timeSignalSE, 0.8f, Time.frameCount);
			yield return new WaitForSeconds(this.timeSignalInterval);
		}
	}
	
	private void _UpdateClock() {
		var now = DateTimeOffset.Now;
		var h = now.Hour;
		var m = now.Minute;
		var s = now.Second;
		
		// Integer division gives whole degrees at half a degree per minute: 3:30 gives (180 + 30)
		// / 2 = 105. Afternoon hours exceed 360, which gives the same rotation as their value
		// minus 360.
		var hAngle = (h*60 + m)/2;  // 時間による角度

		// Six degrees per minute plus a tenth of a degree per second, so 15:30:30 gives 180 + 3 =
		// 183.
		var mAngle = m*6 + s/10f;   // 分・秒による角度

		// beforeMinute starts at -1, so the first sample never chimes. A chime needs one sample at
		// minute 59 followed by one at minute 0.
		if(this.beforeMinute == 59 && m == 0)
		{
			base.StartCoroutine(this._PlaySE(h % 12));
		}

		this.beforeMinute = m;
		
		foreach(var clock in this.clocks) {
			this._UpdateClockAngle(hAngle, mAngle, clock);
			this._UpdateClockScale(h, m, clock);
		}
		
	}
	
	protected override void Update()
	{
		base.Update();

		if(Time.frameCount %5 == 0)
		{
			this._UpdateClock();
		}
	}
}
