using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using UnityEngine;

/// <summary>
/// What a scene (a level) holds for the client, on an object of the level: its camera, its state
/// machine and the objects hidden in "empty scene" mode. The scene's behaviour in use is Current
/// (from its Awake until it is destroyed), and its camera is CommonValue.CurrentSceneCamera.
/// </summary>
public partial class CSceneBehaviour : MonoBehaviour
{
    [SerializeField]
    private Camera m_SceneCamera;
    [SerializeField]
    private PlayMakerFSM m_WorldSceneFSM;
    [SerializeField]
    private GameObject[] m_SceneObjects;
    [SerializeField]
    private CSceneCamera m_CameraControl;
    [SerializeField]
    private StandPlayerPosition[] m_StandPlayerPosition;

    private Dictionary<int, SceneItem> m_SceneItemMap = null;

    private static CSceneBehaviour s_Current = null;

    /// <summary>
    /// The behaviour of the scene loaded; null between scenes.
    /// </summary>
    public static CSceneBehaviour Current
    {
        get { return s_Current; }
    }

    public PlayMakerFSM WorldSceneFSM
    {
        get { return m_WorldSceneFSM; }
    }

    public CSceneCamera CameraControl
    {
        get { return m_CameraControl; }
    }

    /// <summary>
    /// The scene's sets of places for roles (0: the entry points).
    /// </summary>
    public StandPlayerPosition[] StandPlayerPosition
    {
        get { return m_StandPlayerPosition; }
    }

    /// <summary>
    /// The devices of the scene by their index, gathered the first time they are asked for.
    /// </summary>
    public Dictionary<int, SceneItem> GetSceneItemMap()
    {
        if (m_SceneItemMap == null)
        {
            m_SceneItemMap = new Dictionary<int, SceneItem>();
            SceneItem[] items = (SceneItem[])FindObjectsOfType(typeof(SceneItem));
            for (int i = 0; i < items.Length; ++i)
            {
                m_SceneItemMap[items[i].ItemIndex] = items[i];
            }
        }
        return m_SceneItemMap;
    }

    public SceneItem GetSceneObjByIndex(int itemIndex)
    {
        SceneItem item = null;
        GetSceneItemMap().TryGetValue(itemIndex, out item);
        return item;
    }

    protected virtual void Awake()
    {
        s_Current = this;
        CommonValue.CurrentSceneCamera = m_SceneCamera;
    }

    protected virtual void OnDestroy()
    {
        if (s_Current == this)
        {
            s_Current = null;
            CommonValue.CurrentSceneCamera = null;
        }
    }

    /// <summary>
    /// Hides the scene's objects (the player's "empty scene" setting) or shows them again.
    /// </summary>
    public void EmptyScene(bool bEmpty)
    {
        if (m_SceneObjects == null)
        {
            return;
        }
        for (int i = 0; i < m_SceneObjects.Length; ++i)
        {
            if (m_SceneObjects[i] != null)
            {
                m_SceneObjects[i].SetActive(!bEmpty);
            }
        }
    }

    private Transform m_FocusTarget;
    private Quaternion m_HomeRotation;

    /// <summary>
    /// The scene camera keeps turned to the target (a dancer) until CameraNoFocus.
    /// </summary>
    public void CameraInFocus(Transform target)
    {
        if (m_FocusTarget == null)
        {
            m_HomeRotation = m_SceneCamera.transform.rotation;
        }
        m_FocusTarget = target;
    }

    /// <summary>
    /// Releases the focus: the camera turns back as it was.
    /// </summary>
    public void CameraNoFocus()
    {
        if (m_FocusTarget != null)
        {
            m_FocusTarget = null;
            m_SceneCamera.transform.rotation = m_HomeRotation;
        }
    }

    void LateUpdate()
    {
        if (m_FocusTarget != null)
        {
            m_SceneCamera.transform.LookAt(m_FocusTarget);
        }
    }

    /// <summary>
    /// A fixed camera does not follow the stage's camera moves (its animation stops).
    /// </summary>
    public void CameraFixed(bool bFixed)
    {
        Animation cameraMoves = m_SceneCamera.GetComponent<Animation>();
        if (cameraMoves != null)
        {
            cameraMoves.enabled = !bFixed;
        }
    }
}
