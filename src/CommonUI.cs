/*
 * Keeps inspector-assigned title, chat-bubble, pet-light and atlas references on one object that
 * survives scene loads, and lets other code reach them through static properties. Each property
 * reads a single static instance that Awake sets and OnDestroy clears, so every getter returns
 * null before Awake or after destruction. Start then copies the title and chat-bubble components
 * into GlobalValue statics, which stay unset until this object's Start has run.
 */
using UnityEngine;

public class CommonUI : MonoBehaviour {

    #region 与U3D inspector连接
    [SerializeField]
    private PlayerTitle m_PlayerTitle;

    [SerializeField]
    private PetTitle m_PetTitle;

    [SerializeField]
    private ChatBubble m_ChatBubble;

    [SerializeField]
    private PetChatBubble m_PetChatBubble;

    [SerializeField]
    private PetUILight m_PetUILight;

    [SerializeField]
    private UIAtlas m_AtlasTexture1;

    [SerializeField]
    private UIAtlas m_AtlasTexture2;

    [SerializeField]
    private UIAtlas m_AtlasTexture3;

    [SerializeField]
    private UIAtlas m_AtlasTexture4;

    [SerializeField]
    private UIAtlas m_AtlasCommonUIPic;
    #endregion
    
    /// <summary>
    /// Same pattern in every getter below: look up the live instance and fall back to null instead
    /// of throwing.
    /// </summary>
    public static UIAtlas AtlasCommonUIPic
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance.m_AtlasCommonUIPic;
            }
            else
            {
                return null;
            }
        }
    }

    public static UIAtlas AtlasTexture1
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance.m_AtlasTexture1;
            }
            else
            {
                return null;
            }
        }
    }

    public static UIAtlas AtlasTexture2
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance.m_AtlasTexture2;
            }
            else
            {
                return null;
            }
        }
    }

    public static UIAtlas AtlasTexture3
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance.m_AtlasTexture3;
            }
            else
            {
                return null;
            }
        }
    }

    public static UIAtlas AtlasTexture4
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance.m_AtlasTexture4;
            }
            else
            {
                return null;
            }
        }
    }

    public static PetUILight PetLight
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance.m_PetUILight;
            }
            else
            {
                return null;
            }
        }
    }
    /// <summary>
    /// The last CommonUI to run Awake wins; destroying any instance clears this, even if another
    /// instance is still alive.
    /// </summary>
    static CommonUI mInstance = null;
    // Use this for initialization
    void Awake()
    {
        mInstance = this;
        // The atlases and pet light stay reachable after a scene change because this object is not
        // unloaded with the scene.
        DontDestroyOnLoad(this.gameObject);

    }
    void OnDestroy()
    {
        mInstance = null;
    }
    void Start()
    {
        // Assigned in Start rather than Awake, so code reading these GlobalValue fields during
        // another object's Awake can still see them unset.
        GlobalValue.s_PlayerTitle = m_PlayerTitle;
        GlobalValue.s_PetTitle = m_PetTitle;
        GlobalValue.s_ChatBubble = m_ChatBubble;
        GlobalValue.s_PetChatBubble = m_PetChatBubble;
    }
}
