/*
 * Keeps this camera alive across scene loads and clears only the depth buffer, to black, after
 * each of its renders.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraClearExtend : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnPostRender()
    {
        GL.Clear(true, false, Color.black);
    }
}
