// Stand-in of the Unity engine: renderers, meshes, materials, shaders, lights and immediate drawing. They hold
// their values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Renderers, meshes, filters and materials store what is set on them and copy arrays on the
    /// way in and out; only the two bounds properties compute a value, and nothing is ever drawn.
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField]
        Material[] m_Materials;
        bool m_Enabled = true;
        bool m_UseLightProbes;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool useLightProbes
        {
            get { return m_UseLightProbes; }
            set { m_UseLightProbes = value; }
        }

        Material FirstMaterial
        {
            get { return m_Materials != null && m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials == null || m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        /// <summary>
        /// The renderer's own material: a blank one is made when it has none.
        /// </summary>
        public Material material
        {
            get
            {
                // Unlike Unity, whose material getter makes a private copy of the shared material
                // for this renderer, this returns the first material itself, so a change to it
                // reaches every renderer holding that material.
                if (FirstMaterial == null)
                {
                    FirstMaterial = new Material((Shader)null);
                }
                return FirstMaterial;
            }
            set { FirstMaterial = value; }
        }

        public Material[] sharedMaterials
        {
            get { return m_Materials != null ? (Material[])m_Materials.Clone() : new Material[0]; }
            set { m_Materials = value != null ? (Material[])value.Clone() : null; }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
        [SerializeField]
        Mesh m_Mesh;
        [SerializeField]
        Transform[] m_Bones;
        bool m_UpdateWhenOffscreen;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }

        public Transform[] bones
        {
            get { return m_Bones != null ? (Transform[])m_Bones.Clone() : new Transform[0]; }
            set { m_Bones = value != null ? (Transform[])value.Clone() : null; }
        }

        public bool updateWhenOffscreen
        {
            get { return m_UpdateWhenOffscreen; }
            set { m_UpdateWhenOffscreen = value; }
        }

        /// <summary>
        /// The box around the blank mesh in the world: a point at the renderer's position.
        /// </summary>
        public Bounds bounds
        {
            // sharedMesh is ignored here, whereas Unity's box encloses the skinned mesh as posed;
            // any mesh gives a zero-size box at the position.
            get { return new Bounds { center = transform.position, extents = Vector3.zero }; }
        }
    }

    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        /// <summary>
        /// The box around the vertices (local units).
        /// </summary>
        public Bounds bounds
        {
            get
            {
                if (m_Vertices.Length == 0)
                {
                    return new Bounds();
                }
                Vector3 min = m_Vertices[0];
                Vector3 max = m_Vertices[0];
                foreach (Vector3 v in m_Vertices)
                {
                    min = new Vector3(System.Math.Min(min.x, v.x), System.Math.Min(min.y, v.y), System.Math.Min(min.z, v.z));
                    max = new Vector3(System.Math.Max(max.x, v.x), System.Math.Max(max.y, v.y), System.Math.Max(max.z, v.z));
                }
                return new Bounds { center = (min + max) * 0.5f, extents = (max - min) * 0.5f };
            }
        }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField]
        Mesh m_Mesh;

        /// <summary>
        /// The filter's own mesh: a blank one is made when it has none.
        /// </summary>
        public Mesh mesh
        {
            get
            {
                // Unlike Unity, which gives this filter its own copy of the shared mesh on first
                // read, the same mesh is returned, so mesh and sharedMesh always name one object.
                if (m_Mesh == null)
                {
                    m_Mesh = new Mesh();
                }
                return m_Mesh;
            }
            set { m_Mesh = value; }
        }

        /// <summary>
        /// The mesh as set (null when none).
        /// </summary>
        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }
    }

    public sealed class Shader : Object
    {
    }

    /// <summary>
    /// Keeps its shader properties by name; mainTexture is "_MainTex", color is "_Color".
    /// </summary>
    public sealed class Material : Object
    {
        [SerializeField]
        Texture m_MainTexture;
        Shader m_Shader;
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

        Material()
        {
        }

        public Material(Shader shader)
        {
            m_Shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            m_Shader = source.m_Shader;
            m_MainTexture = source.m_MainTexture;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Color GetColor(string propertyName)
        {
            Color c;
            return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetColor(string propertyName, Color color)
        {
            m_Colors[propertyName] = color;
        }

        public void SetFloat(string propertyName, float value)
        {
            m_Floats[propertyName] = value;
        }

        Texture GetTexture(string propertyName)
        {
            if (propertyName == "_MainTex")
            {
                return m_MainTexture;
            }
            Texture t;
            return m_Textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            if (propertyName == "_MainTex")
            {
                m_MainTexture = texture;
                return;
            }
            m_Textures[propertyName] = texture;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            m_Offsets[propertyName] = offset;
        }
    }

    public sealed class Light : Behaviour
    {
        int m_CullingMask = -1;

        public int cullingMask
        {
            get { return m_CullingMask; }
            set { m_CullingMask = value; }
        }
    }

    /// <summary>
    /// Immediate drawing: there is no device to draw on.
    /// </summary>
    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
        }
    }

    /// <summary>
    /// The immediate-mode GUI: nothing is drawn, so no button is ever clicked.
    /// </summary>
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }
}
