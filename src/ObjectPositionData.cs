using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The places, far from every scene, where the models shown in windows (a player's card, a pet's
/// info) are put, one model per place so that their cameras don't see each other: a window takes a
/// place with RegistModelPosition and gives it back with UnRegistModelPosition.
/// </summary>
public static class ObjectPositionData
{
    /// <summary>
    /// No place; what a window holds when it has none.
    /// </summary>
    public static readonly Vector3 DefaultPositon = new Vector3(0f, -1000f, 0f);

    private const int POSITION_COUNT = 8;
    private static readonly Vector3 POSITION_SPACING = new Vector3(100f, 0f, 0f);

    private static readonly List<Vector3> s_FreePositions = new List<Vector3>();
    private static readonly List<Vector3> s_UsedPositions = new List<Vector3>();

    public static void InitObjectPosition()
    {
        s_FreePositions.Clear();
        s_UsedPositions.Clear();
        for (int i = 1; i <= POSITION_COUNT; ++i)
        {
            s_FreePositions.Add(DefaultPositon + POSITION_SPACING * i);
        }
    }

    /// <summary>
    /// A free place (a new one past the others when all are taken).
    /// </summary>
    public static Vector3 RegistModelPosition()
    {
        Vector3 pos;
        if (s_FreePositions.Count > 0)
        {
            pos = s_FreePositions[0];
            s_FreePositions.RemoveAt(0);
        }
        else
        {
            pos = DefaultPositon + POSITION_SPACING * (s_UsedPositions.Count + 1);
            while (s_UsedPositions.Contains(pos))
            {
                pos += POSITION_SPACING;
            }
        }
        s_UsedPositions.Add(pos);
        return pos;
    }

    /// <summary>
    /// Gives the place back; returns DefaultPositon for the caller to hold.
    /// </summary>
    public static Vector3 UnRegistModelPosition(Vector3 pos)
    {
        if (s_UsedPositions.Remove(pos))
        {
            s_FreePositions.Add(pos);
        }
        return DefaultPositon;
    }

    public static void ClearPositionData()
    {
        s_FreePositions.Clear();
        s_UsedPositions.Clear();
    }
}
