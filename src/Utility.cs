/*
 * Provides assertion helpers that throw when a condition is false. The Conditional attribute drops
 * every call unless UNITY_EDITOR is defined where the call is compiled, and Property.release skips
 * the check at run time even when the call remains.
 */
using UnityEngine;
using System;

using State = TutorialBase.State;

public static class Utility
{
    /*! @brief UNITY_EDITOR のときのみ実行される */
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void AssertArgument(bool e)
    {
        // リリースモードでは何もしない
        if (Property.release)
        {
            return;
        }

        if (!e)
        {
            // ArgumentException marks a bad argument, unlike the plain Exception thrown by Assert.
            throw new System.ArgumentException();
        }
    }

    /*! @brief UNITY_EDITOR のときのみ実行される */
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void Assert(bool e)
    {
        // リリースモードでは何もしない
        if (Property.release)
        {
            return;
        }

        if (!e)
        {
            throw new System.Exception();
        }
    }

    /*! @brief UNITY_EDITOR のときのみ実行される */
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void Assert(bool e, string msg)
    {
        // リリースモードでは何もしない
        if (Property.release)
        {
            return;
        }

        if (!e)
        {
            throw new System.Exception(msg);
        }
    }
}
