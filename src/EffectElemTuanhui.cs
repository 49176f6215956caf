using LoveDance.Client.Logic;
using UnityEngine;

/// <summary>
/// A dance group badge effect: placed under tf's parent at the world position Pos.
/// </summary>
public class EffectElemTuanhui : EffectBase
{
	public Transform tf = null;
	public Vector3 Pos = Vector3.zero;
}
