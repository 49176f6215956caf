using System.Collections;
using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// The role object PlayerManager builds for players, the main one and the others.
/// </summary>
public class NewPlayer : PlayerBase
{
    /// <summary>
    /// The main role's body, then the given scene style.
    /// </summary>
    public IEnumerator CreateMainPlayerPhysics(PlayerStyleType styleType)
    {
        IEnumerator itor = CreatePhysics(true, PhysicsType.Player);
        while (itor.MoveNext())
        {
            yield return null;
        }
        CurrentStyle = styleType;
    }
}
