/*
 * Stores a from/to Vector3 pair as inspector-set component data.
 */
using UnityEngine;

public  class UIiTweenParm : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
}
