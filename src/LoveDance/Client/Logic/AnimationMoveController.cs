using LoveDance.Client.Common;
using UnityEngine;

namespace LoveDance.Client.Logic
{
    /// <summary>
    /// Keeps a moving player's animation in step with its MovementMotor: the "Move" clip while the
    /// motor moves, the "Stand" clip when it stops (the clips its style added to the body's
    /// Animation).
    /// </summary>
    public class AnimationMoveController : MonoBehaviour
    {
        private MovementMotor m_Motor = null;
        private AniMoveState m_State = AniMoveState.Stand;

        private void Update()
        {
            if (m_Motor == null)
            {
                m_Motor = GetComponent<MovementMotor>();
                if (m_Motor == null)
                {
                    return;
                }
            }
            AniMoveState state = m_Motor.IsMoving ? AniMoveState.Move : AniMoveState.Stand;
            if (state == m_State)
            {
                return;
            }
            Animation ani = GetComponentInChildren<Animation>();
            if (ani != null && ani[state.ToString()] != null)
            {
                m_State = state;
                ani.CrossFade(state.ToString());
            }
        }
    }
}
