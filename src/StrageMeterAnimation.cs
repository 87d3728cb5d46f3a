/*
 * Slides a sprite's offset along x from zero to a goal after SetParam, where the goal is itemCount
 * / maxCount of 420; 21 of 60 gives 147. Progress grows by 0.015 per frame, not per second, and
 * each step shrinks by 3% once progress passes 0.6. Lerp stops at the goal when progress exceeds
 * 1, after which every field is reset for the next SetParam.
 */
using UnityEngine;

public class StrageMeterAnimation : MonoBehaviour {
    private bool m_AnimationFlag;
    private float m_DeltaTime;
    private float m_Rate = 1.0f;
    private float m_AddTimer = 0.015f;

    private static readonly float m_MaxMeterPoint = 420.0f;
    public exSprite m_Sprite;

    private float m_MeterGoalPoint;

    // Use this for initialization
    private void Start() {
    }
	
    // Update is called once per frame
    private void Update() {
        if (m_AnimationFlag) {
            Animate();
        }
    }

    public void SetParam (int itemCount, int maxCount) {
        m_MeterGoalPoint = ((float)itemCount / (float)maxCount) * m_MaxMeterPoint;
        m_AnimationFlag = true;
    }

    private void Animate () {
        if (m_DeltaTime > 0.6f) {
            m_Rate = 0.97f;
        }
        m_AddTimer *= m_Rate;
        m_DeltaTime += m_AddTimer;
        m_Sprite.offset = Vector2.Lerp( Vector2.zero, new Vector2(m_MeterGoalPoint,0), m_DeltaTime);
        if (m_DeltaTime > 1) {
            m_Rate = 1.0f;
            m_DeltaTime = 0.0f;
            m_AddTimer = 0.015f;
            m_AnimationFlag = false;
        }
    }
}
