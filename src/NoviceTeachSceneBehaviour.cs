using UnityEngine;

/// <summary>
/// The novice teaching's scene: where the main player and the teachers stand, the state machines
/// that run the lesson and its subtitles, its UI and the pictures it shows (the cartoon, and the
/// style pictures named with the player's sex's prefix).
/// </summary>
public class NoviceTeachSceneBehaviour : CSceneBehaviour
{
    [SerializeField]
    private Transform m_StandMainPlayer;
    [SerializeField]
    private Transform[] m_StandNpcPlayer;
    [SerializeField]
    private PlayMakerFSM m_NoviceTeachCtrlFsm;
    [SerializeField]
    private PlayMakerFSM m_NameFSM;
    [SerializeField]
    private GameObject m_UIObject;
    [SerializeField]
    private NoviceUITexture[] m_ArrayCartoon;
    [SerializeField]
    private NoviceUITexture[] m_ArrayStyle;
    [SerializeField]
    private string m_BoyStyleTexNamePrefix = string.Empty;
    [SerializeField]
    private string m_GirlStyleTexNamePrefix = string.Empty;

    public Transform StandMainPlayer
    {
        get { return m_StandMainPlayer; }
    }

    public Transform[] StandNpcPlayer
    {
        get { return m_StandNpcPlayer; }
    }

    public PlayMakerFSM NoviceTeachCtrlFsm
    {
        get { return m_NoviceTeachCtrlFsm; }
    }

    public PlayMakerFSM NameFSM
    {
        get { return m_NameFSM; }
    }

    public GameObject UIObject
    {
        get { return m_UIObject; }
    }

    public NoviceUITexture[] ArrayCartoon
    {
        get { return m_ArrayCartoon; }
    }

    public NoviceUITexture[] ArrayStyle
    {
        get { return m_ArrayStyle; }
    }

    public string BoyStyleTexNamePrefix
    {
        get { return m_BoyStyleTexNamePrefix; }
    }

    public string GirlStyleTexNamePrefix
    {
        get { return m_GirlStyleTexNamePrefix; }
    }

    /// <summary>
    /// Shows the lesson's UI and starts the lesson with its welcome.
    /// </summary>
    public void StartWelcome()
    {
        m_UIObject.SetActive(true);
        m_NoviceTeachCtrlFsm.SendEvent("start_welcome");
    }
}
