using UnityEngine;


/// <summary>
/// One social post row. The link button shows only when the post has a link.
/// </summary>
public class MsgBoxUI_SnsItem : MonoBehaviour
{
    [SerializeField]
    UISprite m_picIcon;

    [SerializeField]
    UISprite m_PicNew;

    [SerializeField]
    UILabel m_txtData;

    [SerializeField]
    GameObject m_BtnObj;

    [SerializeField]
    UIAtlas m_AtlasDefault;

    string m_strLinkUrl = string.Empty;

	// Use this for initialization
	void Start ()
    {
        GlobalFunc.SetFont(gameObject);
	}

    public void InitSnsItem(MsgSnsInfo snsInfo, bool hasRead)
    {
        SetIcon(m_AtlasDefault, snsInfo.m_StrIcon);
        RefreshNew(hasRead);

        m_txtData.text = snsInfo.m_strData;
        m_BtnObj.SetActive(snsInfo.m_hasLink);
        m_strLinkUrl = snsInfo.m_strLink;
    }

	void SetIcon(UIAtlas newAtlas, string spriteName)
	{
		if (m_picIcon != null)
        {
			m_picIcon.atlas = newAtlas;
			m_picIcon.spriteName = spriteName;
			// Local scale is replaced for each icon, so every row is sized for its own sprite.
			Vector3 cur_scale = GlobalFunc.SpriteScale( newAtlas , spriteName );
			m_picIcon.transform.localScale = cur_scale;
		}
	}

    public void OnClick_Link()
    {
        // A null or empty link opens nothing.
        if (string.IsNullOrEmpty(m_strLinkUrl) == false)
        {
            Application.OpenURL(m_strLinkUrl);
        }
    }

    void RefreshNew(bool hasRead)
    {
        // The "new" marker is shown when the passed flag is true.
        m_PicNew.gameObject.SetActive(hasRead);
    }
}
