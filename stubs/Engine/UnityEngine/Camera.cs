// Stand-in of the Unity engine: a camera draws nothing; it keeps its settings and maps points between the
// world and the screen (pixels, origin bottom left) by its transform, viewport rect and projection.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4,
    }

    public sealed class Camera : Behaviour
    {
        float m_FieldOfView = 60f;
        float m_NearClipPlane = 0.3f;
        float m_FarClipPlane = 1000f;
        bool m_Orthographic;
        float m_OrthographicSize = 5f;
        float m_Depth;
        int m_CullingMask = -1;
        CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
        Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

        /// <summary>
        /// The first enabled camera tagged MainCamera in the scene.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        public float nearClipPlane
        {
            get { return m_NearClipPlane; }
            set { m_NearClipPlane = value; }
        }

        public float farClipPlane
        {
            get { return m_FarClipPlane; }
            set { m_FarClipPlane = value; }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public float depth
        {
            get { return m_Depth; }
            set { m_Depth = value; }
        }

        public int cullingMask
        {
            get { return m_CullingMask; }
            set { m_CullingMask = value; }
        }

        public CameraClearFlags clearFlags
        {
            get { return m_ClearFlags; }
            set { m_ClearFlags = value; }
        }

        /// <summary>
        /// The part of the screen the camera draws to, in screen fractions.
        /// </summary>
        public Rect rect
        {
            get { return m_Rect; }
            set { m_Rect = value; }
        }

        public int pixelWidth
        {
            get { return (int)(m_Rect.width * Screen.width); }
        }

        public int pixelHeight
        {
            get { return (int)(m_Rect.height * Screen.height); }
        }

        /// <summary>
        /// Pixels per world unit at the given distance in front of the camera.
        /// </summary>
        float PixelsPerUnit(float distance)
        {
            float halfHeight = m_Orthographic
                ? m_OrthographicSize
                : Math.Max(distance, 1e-5f) * (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            return halfHeight > 0f ? pixelHeight * 0.5f / halfHeight : 0f;
        }

        /// <summary>
        /// The screen point in pixels of a world point; z is its distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = PixelsPerUnit(local.z);
            float cx = m_Rect.x * Screen.width + pixelWidth * 0.5f;
            float cy = m_Rect.y * Screen.height + pixelHeight * 0.5f;
            return new Vector3(cx + local.x * scale, cy + local.y * scale, local.z);
        }

        /// <summary>
        /// The world point at a screen point in pixels, z units in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float scale = PixelsPerUnit(position.z);
            float cx = m_Rect.x * Screen.width + pixelWidth * 0.5f;
            float cy = m_Rect.y * Screen.height + pixelHeight * 0.5f;
            Vector3 local = scale > 0f ? new Vector3((position.x - cx) / scale, (position.y - cy) / scale, position.z) : new Vector3(0f, 0f, position.z);
            return transform.rotation * local + transform.position;
        }
    }
}
