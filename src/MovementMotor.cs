using UnityEngine;

/// <summary>
/// Base of what moves a player or pet: the direction it should move in and face (set each frame by
/// whoever drives it), and the moves it can make by itself (walk to a point, follow a transform),
/// calling onFinished when it has arrived. The moving body's own motor (PlayerMovementMotor...)
/// does the moving.
/// </summary>
public class MovementMotor : MonoBehaviour
{
    [HideInInspector]
    public Vector3 movementDirection = Vector3.zero;
    [HideInInspector]
    public Vector3 facingDirection = Vector3.zero;
    [HideInInspector]
    public OnFinished onFinished = null;

    public virtual bool IsMoving
    {
        get { return movementDirection != Vector3.zero; }
    }

    /// <summary>
    /// Walks to within dis of target, then calls finish.
    /// </summary>
    public virtual void AutoMove(Vector3 target, float dis, OnFinished finish)
    {
        onFinished = finish;
    }

    public virtual void StopAutoMove()
    {
        onFinished = null;
    }

    /// <summary>
    /// Keeps to the target (null: stops following).
    /// </summary>
    public virtual void SetFollowTarget(Transform target, float moveDis, float stopDis, OnFinished finish)
    {
        onFinished = finish;
    }

    public virtual void ChangeMoveSpeed(float speed)
    {
    }
}
