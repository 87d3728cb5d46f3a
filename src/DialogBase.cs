using System;
using UnityEngine;

/// <summary>
/// Base of every dialog: StartOpen, Open (while the clip plays), FinishOpen, then Opened each frame; StartClose,
/// Close, FinishClose, then the callback. Of the dialogs that call CheckTouch, the one opened last takes all taps
/// until it closes.
/// </summary>
public abstract class DialogBase : MonoBehaviour
{
	enum State
	{
		NONE,
		OPEN,
		OPENED,
		CLOSE,
	}

	static DialogBase sTouchDialog;
	static int sOpenCount;

	State m_State = State.NONE;
	int m_OpenOrder;
	Animation m_Animation;
	string m_OpenClip;
	string m_CloseClip;
	Action m_CloseCallback;

	// A scrolling dialog's list: it springs back between m_ScrollLimit and 0 on x.
	public GameObject m_ScrollObj;
	float m_ScrollLimit;

	public virtual bool IsPanelStackEnable
	{
		get { return true; }
	}

	protected virtual bool DontPlayOpenAnimation
	{
		get { return false; }
	}

	protected virtual bool DontPlayCloseAnimation
	{
		get { return false; }
	}

	protected virtual bool IsCloseAnimationPlaying
	{
		get { return !DontPlayCloseAnimation && IsPlaying(m_CloseClip); }
	}

	public static void ResetStaticValues()
	{
		sTouchDialog = null;
	}

	/// <summary>Whether a tap may reach this object: no dialog holds the touch, the object is in it, or it stands beside it in front.</summary>
	public static bool IsTouchable(Transform target)
	{
		return sTouchDialog == null || !sTouchDialog.gameObject.activeInHierarchy || target.IsChildOf(sTouchDialog.transform)
			|| (target.parent == sTouchDialog.transform.parent && target.localPosition.z < sTouchDialog.transform.localPosition.z);
	}

	/// <summary>Opens the dialog, playing clipName on the animation of animationOwner.</summary>
	public void PlayOpenAnimation(string clipName, Component animationOwner)
	{
		gameObject.SetActive(true);
		m_State = State.OPEN;
		m_OpenOrder = ++sOpenCount;
		m_Animation = animationOwner.animation;
		m_OpenClip = clipName;
		StartOpen();
		if (!DontPlayOpenAnimation && m_Animation != null)
			m_Animation.Play(clipName);
	}

	/// <summary>Closes the dialog, playing clipName on the animation of animationOwner; callback runs once it is closed.</summary>
	public void PlayCloseAnimation(string clipName, Component animationOwner, Action callback = null)
	{
		if (sTouchDialog == this)
			sTouchDialog = null;
		m_State = State.CLOSE;
		m_Animation = animationOwner.animation;
		m_CloseClip = clipName;
		m_CloseCallback = callback;
		StartClose();
		if (!DontPlayCloseAnimation && m_Animation != null)
			m_Animation.Play(clipName);
	}

	void Update()
	{
		switch (m_State)
		{
		case State.OPEN:
			Open();
			if (DontPlayOpenAnimation || !IsPlaying(m_OpenClip))
			{
				m_State = State.OPENED;
				FinishOpen();
			}
			break;
		case State.OPENED:
			Opened();
			break;
		case State.CLOSE:
			Close();
			if (!IsCloseAnimationPlaying)
			{
				m_State = State.NONE;
				FinishClose();
				Action callback = m_CloseCallback;
				m_CloseCallback = null;
				if (callback != null)
					callback();
			}
			break;
		}
	}

	bool IsPlaying(string clipName)
	{
		return m_Animation != null && m_Animation.IsPlaying(clipName);
	}

	/// <summary>Takes the touch unless an open dialog opened later holds it.</summary>
	protected void CheckTouch()
	{
		if (sTouchDialog == null || !sTouchDialog.gameObject.activeInHierarchy || sTouchDialog.m_OpenOrder <= m_OpenOrder)
			sTouchDialog = this;
	}

	protected void SetLimit(float limit)
	{
		m_ScrollLimit = limit;
	}

	protected void UpdateReverb()
	{
		Vector3 pos = m_ScrollObj.transform.localPosition;
		pos.x = Mathf.Lerp(pos.x, Mathf.Clamp(pos.x, m_ScrollLimit, 0f), 0.3f);
		m_ScrollObj.transform.localPosition = pos;
	}

	protected void OverLimitCheck()
	{
		Vector3 pos = m_ScrollObj.transform.localPosition;
		pos.x = Mathf.Clamp(pos.x, m_ScrollLimit - 380f, 380f);
		m_ScrollObj.transform.localPosition = pos;
	}

	protected void _UnloadTexture()
	{
		Resources.UnloadUnusedAssets();
	}

	protected virtual void StartOpen()
	{
	}

	protected virtual void Open()
	{
	}

	protected virtual void FinishOpen()
	{
	}

	protected virtual void Opened()
	{
		CheckTouch();
	}

	protected virtual void StartClose()
	{
	}

	protected virtual void Close()
	{
	}

	protected virtual void FinishClose()
	{
		gameObject.SetActive(false);
	}

	public void ButtonPressed(ButtonManager iButton)
	{
	}

	public abstract void ButtonReleased(ButtonManager iButton);

	public abstract bool IsMoneyEnable();
}
