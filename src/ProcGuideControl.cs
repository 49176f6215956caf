/*
 * A persistent tutorial overlay darkens the screen except for one rectangle given in screen
 * coordinates. ShowGuide converts the two corners into guide-root local space, sizes four block
 * quads around the rectangle and moves four cover-mesh vertices to a padded opening. It also
 * places a hand marker and attaches a bubble tip at the centre. HideGuide restores the transforms
 * and vertices that Start recorded, so Start must run before the first ShowGuide.
 */
using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Common;

public class ProcGuideControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and never cleared here; both static entry points check it for null.
    /// </summary>
    private static ProcGuideControl s_ProcGuide;

    [SerializeField]
    private Camera m_MainCamera = null;
    [SerializeField]
    private Transform m_GuideRoot = null;
    [SerializeField]
    private MeshFilter m_CoverMesh = null;
    [SerializeField]
    private Transform m_HandNotice = null;

    [SerializeField]
    private Transform m_BlockTop = null;
    [SerializeField]
    private Transform m_BlockButtom = null;
    [SerializeField]
    private Transform m_BlockLeft = null;
    [SerializeField]
    private Transform m_BlockRight = null;

    /// <summary>
    /// Recorded in Start. ToHide restores all of them, while ToShow reuses the top and bottom
    /// positions and the left and right x/z values.
    /// </summary>
    private Vector3 m_OriBlockPos_T = Vector3.zero;
    private Vector3 m_OriBlockScale_T = Vector3.one;
    private Vector3 m_OriBlockPos_B = Vector3.zero;
    private Vector3 m_OriBlockScale_B = Vector3.one;
    private Vector3 m_OriBlockPos_L = Vector3.zero;
    private Vector3 m_OriBlockScale_L = Vector3.one;
    private Vector3 m_OriBlockPos_R = Vector3.zero;
    private Vector3 m_OriBlockScale_R = Vector3.one;

    /// <summary>
    /// These hold vertices 0 to 3 in the index order Start reads: 0 top-left, 1 bottom-right, 2
    /// top-right, 3 bottom-left.
    /// </summary>
    private Vector3 m_OriCoverPos_TL = Vector3.zero;
    private Vector3 m_OriCoverPos_TR = Vector3.zero;
    private Vector3 m_OriCoverPos_BL = Vector3.zero;
    private Vector3 m_OriCoverPos_BR = Vector3.zero;

    /// <summary>
    /// Used with the constants in ToShow to convert guide-local units into mesh units.
    /// </summary>
    private float m_MeshWidth;
    private float m_MeshHeight;

    void Awake()
    {
        s_ProcGuide = this;

        DontDestroyOnLoad(gameObject);
        // The guide stays hidden until ShowGuide activates it.
        m_GuideRoot.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // 记录初始数据
        m_OriBlockPos_T = m_BlockTop.localPosition;
        m_OriBlockScale_T = m_BlockTop.localScale;

        m_OriBlockPos_B = m_BlockButtom.localPosition;
        m_OriBlockScale_B = m_BlockButtom.localScale;

        m_OriBlockPos_L = m_BlockLeft.localPosition;
        m_OriBlockScale_L = m_BlockLeft.localScale;

        m_OriBlockPos_R = m_BlockRight.localPosition;
        m_OriBlockScale_R = m_BlockRight.localScale;

        m_OriCoverPos_TL = m_CoverMesh.mesh.vertices[0];
        m_OriCoverPos_BR = m_CoverMesh.mesh.vertices[1];
        m_OriCoverPos_TR = m_CoverMesh.mesh.vertices[2];
        m_OriCoverPos_BL = m_CoverMesh.mesh.vertices[3];

        // Width comes from the x distance between vertices 6 and 4, and height from their z
        // distance; the mesh spans x and z, so y is never rescaled.
        m_MeshWidth = m_CoverMesh.mesh.vertices[6].x - m_CoverMesh.mesh.vertices[4].x;
        m_MeshHeight = m_CoverMesh.mesh.vertices[4].z - m_CoverMesh.mesh.vertices[6].z;
    }

    public static void ShowGuide(Vector3 screenTL, Vector3 screenBR, BubblePos bubblePos, string bubbleTips)
    {
        if (s_ProcGuide != null)
        {
            s_ProcGuide.ToShow(screenTL, screenBR, bubblePos, bubbleTips);
        }
    }
    public static void HideGuide()
    {
        if (s_ProcGuide != null)
        {
            s_ProcGuide.ToHide();
        }
    }

    void ToShow(Vector3 screenTL, Vector3 screenBR, BubblePos bubblePos, string bubbleTips)
    {
        Camera cam = m_MainCamera;
        // Screen point to world through the main camera, then into guide-root local space. The
        // next lines zero z so only x and y feed the sizes below.
        Vector3 localTL = m_GuideRoot.InverseTransformPoint(cam.ScreenToWorldPoint(screenTL));
        Vector3 localBR = m_GuideRoot.InverseTransformPoint(cam.ScreenToWorldPoint(screenBR));
        
        localTL.z = 0f;
        localBR.z = 0f;

        // Example: localTL (-100, 50) and localBR (100, -50) give a centre of (0, 0).
        Vector3 center = (localTL + localBR) / 2f;

        // 显示 - 重新设置数据
        m_GuideRoot.gameObject.SetActive(true);
        // The hand sits 30 units right of and 30 below the centre.
        m_HandNotice.localPosition = new Vector3(center.x + 30f, center.y - 30f, center.z);
        m_BlockTop.localPosition = m_OriBlockPos_T;
        // With TL.y = 50, the top block height is 720 - 50 + 1 = 671.
        m_BlockTop.localScale = new Vector3(m_OriBlockScale_T.x,
            720f - localTL.y + 1f,
                                            m_OriBlockScale_T.z);

        m_BlockButtom.localPosition = m_OriBlockPos_B;
        // With BR.y = -50, the bottom block height is 720 + (-50) + 1 = 671.
        m_BlockButtom.localScale = new Vector3(m_OriBlockScale_B.x, 
            720f + localBR.y + 1f,
                                            m_OriBlockScale_B.z);

        // The side blocks are centred on the rectangle vertically and are as tall as it is: 50 -
        // (-50) = 100. The left width is 1200 + (-100) + 1 = 1101.
        m_BlockLeft.localPosition = new Vector3(m_OriBlockPos_L.x, center.y, m_OriBlockPos_L.z);
        m_BlockLeft.localScale = new Vector3(
            1200f + localTL.x + 1f, 
            localTL.y - localBR.y, 
                                            m_OriBlockScale_L.z);

        m_BlockRight.localPosition = new Vector3(m_OriBlockPos_R.x, center.y, m_OriBlockPos_R.z);
        // With BR.x = 100, the right width is 1200 - 100 + 1 = 1101.
        m_BlockRight.localScale = new Vector3(
            1200f - localBR.x+ 1f,
            localTL.y - localBR.y, 
                                            m_OriBlockScale_R.z);

        Vector3[] meshVertices = m_CoverMesh.mesh.vertices;

        // The opening is padded by 30 units on each side before scaling. With TL.x = -100, x1 =
        // -130 * m_MeshWidth / 2400.
        float x1 = (localTL.x -  30f) * m_MeshWidth / 2400f;
        float x2 = (localBR.x + 30f) * m_MeshWidth / 2400f;
        float z1 = (localTL.y +  30f) * m_MeshHeight / 1440f;
        float z2 = (localBR.y -  30f) * m_MeshHeight / 1440f;

        // Only x and z are replaced; each vertex keeps its original y.
        meshVertices[0] = new Vector3(x1, m_OriCoverPos_TL.y, z1);
        meshVertices[1] = new Vector3(x2, m_OriCoverPos_BR.y, z2);
        meshVertices[2] = new Vector3(x2, m_OriCoverPos_TR.y, z1);
        meshVertices[3] = new Vector3(x1, m_OriCoverPos_BL.y, z2);

        // Mesh.vertices returns a copy of the array, so the edited array must be assigned back to
        // take effect.
        m_CoverMesh.mesh.vertices = meshVertices;


        // The bubble tip is positioned at the centre of the highlighted rectangle.
        DynamicPrefabMgr.Instance.BubbleTips.Attach(m_GuideRoot, center, bubblePos, bubbleTips);
    }
    void ToHide()
    {
        // Does nothing when the guide is already hidden, so repeated calls are harmless.
        if (m_GuideRoot.gameObject.activeSelf)
        {
            // 还原初始数据
            m_HandNotice.localPosition = Vector3.zero;
            m_BlockTop.localPosition = m_OriBlockPos_T;
            m_BlockTop.localScale = m_OriBlockScale_T;

            m_BlockButtom.localPosition = m_OriBlockPos_B;
            m_BlockButtom.localScale = m_OriBlockScale_B;

            m_BlockLeft.localPosition = m_OriBlockPos_L;
            m_BlockLeft.localScale = m_OriBlockScale_L;

            m_BlockRight.localPosition = m_OriBlockPos_R;
            m_BlockRight.localScale = m_OriBlockScale_R;

            Vector3[] meshVertices = m_CoverMesh.mesh.vertices;
            meshVertices[0] = m_OriCoverPos_TL;
            meshVertices[1] = m_OriCoverPos_BR;
            meshVertices[2] = m_OriCoverPos_TR;
            meshVertices[3] = m_OriCoverPos_BL;
            m_CoverMesh.mesh.vertices = meshVertices;


            DynamicPrefabMgr.Instance.BubbleTips.Detach();
            m_GuideRoot.gameObject.SetActive(false);
        }
    }


}
