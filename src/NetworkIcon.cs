/*
 * Connecting indicator that sets its localized label once in Start. Each frame it restarts the run
 * animation whenever it has stopped, which keeps the animation looping for as long as the object
 * is active.
 */
using UnityEngine;

public class NetworkIcon : MonoBehaviour
{
    //=============================================
    //変数

    private const string IconAnimationName = "runFlont";	// リトライアイコンアニメーション

    public TextMeshHelper m_NetworkingText;
    public exSpriteAnimation m_IconAnimation;

    //=============================================
    //関数
    //-------------------------------------
    void Start()
    {
        m_NetworkingText.SetTextByKeyString("CONNECTING_MESSAGE", false, string.Empty);
    }

    void Update()
    {
        if (m_IconAnimation.IsPlaying(IconAnimationName) == false)
        {
            m_IconAnimation.Play(IconAnimationName);
        }
    }
}
