/*
 * Shows a pet's name label and VIP icon. Awake records the icon's starting position. SetPlayerName
 * writes and colours the name, then places the icon right of that start by half the printed name
 * width. SetVIPIcon shows or hides the icon and sets its sprite and scale.
 */
using UnityEngine;
using LoveDance.Client.Logic.VIP;

public class PetTitle : MonoBehaviour
{
    #region Public.
    [HideInInspector]
    public Pet m_OwnPet;
    [SerializeField]
    private GameObject m_goRoleNameArea;
    [SerializeField]
    private UILabel m_NameLabel;
    [SerializeField]
    private GameObject m_goVIPIcon;
    [SerializeField]
    private UISprite m_spriteVIP;
    #endregion

    #region Private.
    private Vector3 m_VIPIconInitPos = Vector3.zero;
    #endregion

    #region MonoBehaviour.functions.
    void Awake()
    {
        m_VIPIconInitPos = m_goVIPIcon.transform.localPosition;
    }
    void Start()
    {
        m_NameLabel.font = GlobalValue.s_UIFont;
    }
    #endregion

    #region PetTitle.functions.
    public void SetPlayerName(string name, bool bMain)
    {
        // The font is set here as well because SetPlayerName can run before Start.
        m_NameLabel.font = GlobalValue.s_UIFont;
        m_NameLabel.text = name;
        // The main pet's name is yellow and any other name is white.
        if (bMain)
        {
            m_NameLabel.color = Color.yellow;
        }
        else
        {
            m_NameLabel.color = Color.white;
        }

        RefreshPos_VIPIcon();
    }
    private void RefreshPos_VIPIcon()
    {
        if (null != m_NameLabel.font)
        {
            Vector3 tempPos = m_VIPIconInitPos;
            Vector2 tempNameArea = m_NameLabel.font.CalculatePrintedSize(m_NameLabel.text, m_NameLabel.supportEncoding, m_NameLabel.symbolStyle);
            // Example: a printed width of 80 at label x scale 2 puts the icon 80 units right of
            // its start; because the offset is measured from the stored start, repeated calls
            // don't add up.
            tempPos.x += tempNameArea.x * m_NameLabel.cachedTransform.localScale.x / 2f;
            m_goVIPIcon.transform.localPosition = tempPos;
        }
    }
    public void SetVIPIcon(bool bValid, ushort nLevel)
    {
        m_goVIPIcon.SetActive(bValid);
        if (bValid)
        {
            // The sprite name and scale are only updated while the icon is shown.
            m_spriteVIP.spriteName = VIPData.GetVIPSpriteName(bValid, nLevel);
            Vector3 temps = GlobalFunc.SpriteScale(m_spriteVIP.atlas, m_spriteVIP.spriteName);
            m_spriteVIP.transform.localScale = temps;
        }
    }

    #endregion
}
