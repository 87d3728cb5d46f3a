/*
 * Re-runs the connection check on each direct child that has a DecoPartConnect whenever the
 * dragged object's map id changes or dragging stops, handing each CheckConnect the dragged part,
 * or null when nothing is dragged.
 */
using UnityEngine;

public class DecoPartConnectManager : MonoBehaviour
{
    /// <summary>
    /// Starts at -2, which differs from the -1 that marks "nothing dragged", so the first Update
    /// with nothing dragged still runs one check.
    /// </summary>
    int beforeMapId = -2;

    DecoPartConnect _GetMovingObject()
    {
        if (TouchController.sInstance == null ||
            !TouchController.GetMovingModeFlag())
        {
            return null;
        }

        GameObject movingObject = TouchController.sInstance.GetMovingObject();
        if (movingObject == null)
        {
            return null;
        }
        
        return movingObject.GetComponent<DecoPartConnect>();
    }

    void Update()
    {
        DecoPartConnect movingTarget = _GetMovingObject();
        
        if (movingTarget == null)
        {
            if (beforeMapId != -1)
            {
                AllDecoPartCheck();
            }

            beforeMapId = -1;
            return;
        }
        
        // Checks run once per change of map id, not every frame; for example, dragging across ids
        // 5, 5, 7 checks at 5 and at 7 only.
        int moveID = movingTarget.objManager.m_MapId;
        
        if (moveID ==beforeMapId)
        {
            return;
        }
        
        beforeMapId = moveID;
        
        AllDecoPartCheck();
    }

    public void AllDecoPartCheck()
    {
        DecoPartConnect movingTarget = _GetMovingObject();
        foreach (Transform child in transform)
        {
            DecoPartConnect part = child.GetComponent<DecoPartConnect>();

            if (part == null)
            {
                continue;
            }

            part.CheckConnect(movingTarget);
        }
    }
}
