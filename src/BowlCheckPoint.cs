/*
 * Moves a bowl from checkpoint to checkpoint. Each checkpoint holds an ordered list of ways.
 * GetNextCheckPoint takes the first way that is open and has a target checkpoint. It writes that
 * target into the caller's current checkpoint and reparents the bowl under it. It returns false
 * when no way qualifies, and the caller's checkpoint is then left unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class BowlCheckPoint : MonoBehaviour
{
    [SerializeField]
    protected BowlWay[] ways;

    public Vector3 getPosition => transform.position;

    public virtual bool GetNextCheckPoint(ref BowlCheckPoint _currentCheckPoint, Bowl _bowl)
    {
        foreach (var way in ways)
        {
            if(way.CanContinueTravel() && way.getCheckPoint != null)
            {
                _currentCheckPoint = way.getCheckPoint;
                _bowl.transform.parent = _currentCheckPoint.transform;
                return true;
            }
        }

        return false;
    }
}

[Serializable]
public struct BowlWay
{
    [SerializeField]
    private int rotatePosition;

    [SerializeField]
    private Roll rotateRoomPart;

    [SerializeField]
    private BowlCheckPoint checkPoint;

    public BowlCheckPoint getCheckPoint => checkPoint;

    /// <summary>
    /// A way is open when it has no rotateRoomPart. Otherwise it is open only while that part's
    /// currentPosition equals rotatePosition.
    /// </summary>
    public bool CanContinueTravel()
    {
        if (rotateRoomPart == null)
            return true;

        if (rotateRoomPart.currentPosition == rotatePosition)
            return true;

        return false;
    }
}
