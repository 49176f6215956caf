/*
 * Fills one panel of the personal board with the main player's profile: name in a VIP color, sex
 * icon, level and experience bar, buff icons, constellation, signature and head photo.
 * InitPersonInfo stores CommonLogicData.MainPlayer in m_Player, and every Refresh method rereads
 * from that stored player, so they do nothing until InitPersonInfo has found a player with
 * attributes. The photo comes from a coroutine that downloads the small photo when needed, loads
 * it from local storage and shows it; ClearPersonInfo and RefreshPhoto stop that coroutine and
 * release the loaded texture. m_bIsInput tracks signature editing: OnStartInput sets it, Update
 * keeps the word count live, and a button click during editing only commits the signature and is
 * otherwise swallowed.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network.SystemSetting;

public class PersonalBoard_PersonInfo : MonoBehaviour 
{
    #region Fields

    // when input
    private PlayerBase m_Player;
    /// <summary>
    /// True from OnStartInput until OnFinishInput; while set, Update rewrites the word count every
    /// frame and each click handler ends the edit instead of doing its own action.
    /// </summary>
    private bool m_bIsInput = false;

    #region Ctrl

    [SerializeField]
    private PersonalBoard_BoardControl m_BoardControl = null;

    [SerializeField]
    private PersonalBoard_WishControl m_WishControl;

    #endregion

    #region PersonInfo

    // change name
    [SerializeField]
    private PersonalBoard_ChangeName m_ChangeName = null;


    // all btn
    [SerializeField]
    private UIImageButton m_BtnPet = null;
    [SerializeField]
    private UIImageButton m_BtnMedal = null;
    [SerializeField]
    private UIImageButton m_BtnAchieve = null;
    [SerializeField]
    private UIImageButton m_BtnWish = null;
    [SerializeField]
    private GameObject m_BtnHandbook = null;

    // player name
    [SerializeField]
    private UILabel m_LabelName = null;
    // color of player name
    [SerializeField]
    private Color m_ColorName;

    // player sex
    [SerializeField]
    private UISprite m_SpriteBoy = null;
    [SerializeField]
    private UISprite m_SpriteGirl = null;

    // player level
    [SerializeField]
    private UILabel m_LabelLevel = null;

    // player exp
    [SerializeField]
    private UILabel m_LabelExp = null;
    [SerializeField]
    private float m_nExpBarMaxLength = 100f;
    [SerializeField]
    private UISprite m_SpriteExpBar = null;

    // title
    [SerializeField]
    private UILabel m_LabelTitle = null;

    // buff
    [SerializeField]
    private UISprite[] m_SpriteBuff = null;
    [SerializeField]
    private Transform m_TransBuff = null;
    [SerializeField]
    private float m_nBuffGapLength = 50f;

    // constellation
    [SerializeField]
    private UILabel m_LabelConstellation = null;
    [SerializeField]
    private UISprite m_SpriteConstellation = null;
    [SerializeField]
    private UIImageButton m_BtnConstellation = null;
    [SerializeField]
    private GameObject m_GoConstellationTips;

    // signature
    [SerializeField]
    private UILabel m_LabelWordCount = null;
    [SerializeField]
    private UIInput m_InputSignature = null;
    
    // head photo
    [SerializeField]
    private GameObject m_GoPhoto = null;
    [SerializeField]
    private UITexture m_TexturePhoto = null;
    [SerializeField]
    private GameObject m_SpritePhotoLoading = null;

    #endregion

    /// <summary>
    /// Shown in place of m_WishControl after ClearPersonInfo and hidden again by RefreshUI, unless
    /// the HideForIos switch is on.
    /// </summary>
    [SerializeField]
    private GameObject m_GoFakeWish = null;

    #endregion

    #region Method

    #region Init

    public void InitPersonInfo()
    {
        // init change name UI, don't show
        m_ChangeName.gameObject.SetActive(false);

        // Buttons are arranged even when no main player exists, since ArrangeBtn depends only on
        // function switches.
        ArrangeBtn();

        PlayerBase player = CommonLogicData.MainPlayer;

        // With no main player, m_Player keeps its previous value (null on the first call), and the
        // Refresh methods then skip their work.
        if (player != null)
        {
            m_Player = player;

            if (m_Player.RoleAttr != null)
            {
                #region Name

                m_LabelName.text = m_Player.RoleAttr.RoleName;
                UpdateVipNameColor();

                #endregion

                #region Sex

                m_SpriteBoy.gameObject.SetActive(m_Player.RoleAttr.IsBoy);
                m_SpriteGirl.gameObject.SetActive(!m_Player.RoleAttr.IsBoy);

                #endregion

                #region Exp

                // level
                m_LabelLevel.text = "Lv " + m_Player.RoleAttr.Level;

                // exp
                float totalExp = m_Player.RoleAttr.GetTotalExpByLev(m_Player.RoleAttr.Level);
                // Shows raw experience over the total needed for the current level, for example
                // "350/1000".
                m_LabelExp.text = (m_Player.RoleAttr.Exp).ToString() + "/" + totalExp;
                SetExpBar(m_Player.RoleAttr.Exp, totalExp);

                #endregion

                #region Buff
                m_LabelTitle.text = string.Empty;
                SetBuffInfo(m_Player.RoleGene);

                #endregion

                #region Constellation

                m_LabelConstellation.text = SystemTips.GetTipsContent(m_Player.RoleAttr.GetConstellationByID(m_Player.RoleAttr.Constellation));
                SetConstellation(m_Player.RoleAttr.Constellation, m_Player.RoleAttr.IsCanChangeXingzuo);

                #endregion

                #region Signature

                m_InputSignature.text = m_Player.RoleAttr.Signature;
                // curCharCount is halved with integer division, so 7 counted characters show as
                // "3/50"; the same formula is used in RefreshSignature and Update.
                m_LabelWordCount.text = (m_InputSignature.curCharCount / 2).ToString() + "/" + 50.ToString();

                #endregion

                #region Photo

                // Stops any photo coroutine still running so that an earlier load cannot finish
                // later and overwrite the texture set by this one.
                StopAllCoroutines();
                StartCoroutine(SetPhoto(m_Player.RoleAttr.RoleID));

                #endregion
            }
        }
    }

    /// <summary>
    /// 刷新心愿UI
    /// </summary>
    public void RefreshUI()
    {
        // Swaps the placeholder for the real wish control only when HideForIos is off; with it on,
        // both stay hidden as ArrangeBtn left them.
        if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_GoFakeWish.SetActive(false);
            m_WishControl.gameObject.SetActive(true);
        }
    }

    public void ClearPersonInfo()
    {
        // Stopping coroutines first ends any pending photo load before its texture is released
        // below.
        StopAllCoroutines();
        m_WishControl.ClearWishInfo();
        if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_WishControl.gameObject.SetActive(false);
            m_GoFakeWish.SetActive(true);
        }
        ReleasePhoto();
    }

    #endregion

    #region RefreshData

    /// <summary>
    /// 刷新名字
    /// </summary>
    public void RefreshName()
    {
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            m_LabelName.text = m_Player.RoleAttr.RoleName;
            UpdateVipNameColor();
        }
    }

    /// <summary>
    /// 刷新签名
    /// </summary>
    public void RefreshSignature()
    {
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            m_InputSignature.text = m_Player.RoleAttr.Signature;
            m_LabelWordCount.text = (m_InputSignature.curCharCount / 2).ToString() + "/" + 50.ToString();
        }
    }

    /// <summary>
    /// 刷新等级
    /// </summary>
    public void RefreshLevel()
    {
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            // level
            m_LabelLevel.text = "Lv " + m_Player.RoleAttr.Level;
            // exp
            float totalExp = m_Player.RoleAttr.GetTotalExpByLev(m_Player.RoleAttr.Level);
            m_LabelExp.text = (m_Player.RoleAttr.Exp).ToString() + "/" + totalExp;
            SetExpBar(m_Player.RoleAttr.Exp, totalExp);
        }
    }

    /// <summary>
    /// 刷新基因信息
    /// </summary>
    public void RefreshGene()
    {
        if (m_Player != null && m_Player.RoleGene != null)
        {
            SetBuffInfo(m_Player.RoleGene);
        }
    }

    /// <summary>
    /// 刷新星座
    /// </summary>
    public void RefreshConstellation()
    {
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            m_LabelConstellation.text = SystemTips.GetTipsContent(m_Player.RoleAttr.GetConstellationByID(m_Player.RoleAttr.Constellation));
            SetConstellation(m_Player.RoleAttr.Constellation, m_Player.RoleAttr.IsCanChangeXingzuo);
        }
    }

    /// <summary>
    /// 刷新头像
    /// </summary>
    public void RefreshPhoto()
    {
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            // Stop, release, then restart: the old small texture is freed before SetPhoto loads it
            // again for the same role ID.
            StopAllCoroutines();
            ReleasePhoto();
            StartCoroutine(SetPhoto(m_Player.RoleAttr.RoleID));
        }
    }

    #endregion

    private void Update()
    {
        if (m_bIsInput)
        {
            // curCharCount is read directly from the input field, so the count follows typing
            // frame by frame.
            if (m_InputSignature.text != null)
            {
                m_LabelWordCount.text = m_InputSignature.curCharCount / 2 + "/" + 50;
            }
        }
    }

    #region ArrangeBtn
    private void ArrangeBtn()
    {
        // With HideForIos on, both wish objects are hidden and m_BtnWish is left in whatever state
        // the scene gave it.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_WishControl.gameObject.SetActive(false);
            m_GoFakeWish.gameObject.SetActive(false);
        }
        else
        {
            m_BtnWish.gameObject.SetActive(true);
        }

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem))
        {
            m_BtnPet.gameObject.SetActive(true);
        }
        else
        {
            m_BtnPet.gameObject.SetActive(false);
        }

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Medal))
        {
            m_BtnMedal.gameObject.SetActive(true);
        }
        else
        {
            m_BtnMedal.gameObject.SetActive(false);
        }

        // The achievement button is hidden regardless of any switch.
        m_BtnAchieve.gameObject.SetActive(false);

        m_BtnHandbook.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook));
    }
    #endregion

    #region Name
    private void UpdateVipNameColor()
    {
        // Level 0 is passed whenever the VIP info is not valid, together with m_ColorName as the
        // fallback color.
        ushort viplevel = 0;
        if (VIPData.Instance.VIPInfo.m_bValid)
        {
            viplevel = VIPData.Instance.VIPInfo.m_nLevel;
        }
        
        m_LabelName.color = VIPData.GetVIPNameColor(viplevel, m_ColorName);
    }
    #endregion

    #region Level

    /// <summary>
    /// Scales the bar sprite in x to the experience fraction; for exp 350, total 1000 and a maximum
    /// of 100, the scale becomes (35, 7, 1). Experience above the total is clamped, so the bar
    /// never exceeds the maximum. Zero experience hides the bar without touching its scale; a total
    /// of zero or less hides it, logs an error and sets the x scale to 0.
    /// </summary>
    private void SetExpBar(float exp, float totalExp)
    {
        float barLength = 0;
        if (exp == 0)
        {
            m_SpriteExpBar.gameObject.SetActive(false);
        }
        else
        {
            if (totalExp > 0)
            {
                if (exp > totalExp)
                {
                    exp = totalExp;
                }

                barLength = exp / totalExp * m_nExpBarMaxLength;
                m_SpriteExpBar.gameObject.SetActive(true);
            }
            else
            {
                m_SpriteExpBar.gameObject.SetActive(false);
                Debug.LogError("PersonalBoard set ExpBarLength error, totalExp = " + totalExp);
            }
            m_SpriteExpBar.transform.localScale = new Vector3(barLength, 7, 1);
        }
    }

    #endregion

    #region Buff

    /// <summary>
    /// Decides three flags and lays out the matching icons. The experience buff counts as active if
    /// any gene passes IsExpGene, if VIP is valid with level above 0, or if
    /// ExtraExpData.m_ExtraExpOpen is set. The transform buff follows the main player's TransformID
    /// rather than anything in roleGene. The special buff follows IsSpecialGene.
    /// </summary>
    private void SetBuffInfo(PlayerGene roleGene)
    {
        bool hasExpGene = false;
        bool hasTransformGene = false;
        bool hasSpecialGene = false;
        foreach (ushort gene in roleGene.AllGene.Keys)
        {
            if (CommonFunc.IsExpGene(gene))
            {
                hasExpGene = true;
                break;
            }
        }

		if (VIPData.Instance.VIPInfo.m_nLevel > 0 && VIPData.Instance.VIPInfo.m_bValid)
		{
			hasExpGene = true;
		}
		if (ExtraExpData.m_ExtraExpOpen)
		{
			hasExpGene = true;
		}

        PlayerBase mainplayer = CommonLogicData.MainPlayer;
        // The transform flag reads CommonLogicData.MainPlayer again instead of using the gene set
        // passed in.
        if (mainplayer != null && mainplayer.RoleAttr.TransformID > 0)
        {
            hasTransformGene = true;
        }

        //3附加换装基因
        {
            foreach (ushort gene in roleGene.AllGene.Keys)
            {
                if (CommonFunc.IsSpecialGene(gene))
                {
                    hasSpecialGene = true;
                    break;
                }
            }
        }

        bool[] bgActive = new bool[m_SpriteBuff.Length];
        bgActive[0] = hasExpGene;
        bgActive[1] = hasTransformGene;
        bgActive[2] = hasSpecialGene;

        Vector3 transPos = m_TransBuff.localPosition;
        // Visible icons are packed left to right with no gaps for hidden ones; if only the
        // experience and special buffs are active with a gap of 50, they land at the start x and
        // at start x + 50.
        for (int i = 0; i < m_SpriteBuff.Length; i++)
        {
            m_SpriteBuff[i].gameObject.SetActive(bgActive[i]);

            if (bgActive[i])
            {
                m_SpriteBuff[i].gameObject.transform.localPosition = transPos;
                transPos.x += m_nBuffGapLength;
            }
        }
    }
    #endregion

    #region Constellation

    private void SetConstellation(byte constellation, bool canChange)
    {
        // The sprite name adds 2 to the constellation ID, so ID 0 selects "xingzuo_2".
        string spriteName = "xingzuo_" + (constellation + 2);
        m_SpriteConstellation.spriteName = spriteName;
        // The button and its tips object both follow the can-change flag, so the hint appears only
        // when the constellation can be changed.
        m_BtnConstellation.isEnabled = canChange;
        m_GoConstellationTips.SetActive(canChange);
    }

    #endregion

    #region Photo

    /// <summary>
    /// Shows the loading state, then gets the small photo. On the first open after
    /// MainLogic.FirstOpenPersonalBoard was set it always downloads; later it downloads only when
    /// no local copy exists. It then loads the local copy and shows its texture, falling back to
    /// m_GoPhoto when nothing could be loaded.
    /// </summary>
    private IEnumerator SetPhoto(uint roleId)
    {
        m_GoPhoto.SetActive(true);
        m_TexturePhoto.gameObject.SetActive(false);
        m_SpritePhotoLoading.gameObject.SetActive(true);

        IEnumerator itor = null;

        if (MainLogic.FirstOpenPersonalBoard)
        {
            PhotoLoader downloadSmall = new PhotoLoader();
            // The file name is the role ID, an underscore and the numeric value of
            // PhotoType.Small, with ".lwp" added when hashing.
            string imageName = roleId + "_" + (byte)PhotoType.Small;

            string strMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + imageName + ".lwp");
            itor = downloadSmall.DownloadPhoto(roleId, PhotoType.Small, strMd5, ServerSetting.DownloadIP, ServerSetting.DownloadPort, ThirdData.m_ServerId);
            // The inner enumerator is advanced by hand, one step per frame, and its yielded values
            // are not passed to Unity; because it runs inside this coroutine, StopAllCoroutines
            // also stops the download.
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The flag is cleared only after the download loop finishes, so a load stopped midway
            // leaves it set and the next open downloads again.
            MainLogic.FirstOpenPersonalBoard = false;
        }
        else if(!PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
            PhotoLoader downloadSmall = new PhotoLoader();
            string imageName = roleId + "_" + (byte)PhotoType.Small;

            string strMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + imageName + ".lwp");
            itor = downloadSmall.DownloadPhoto(roleId, PhotoType.Small, strMd5, ServerSetting.DownloadIP, ServerSetting.DownloadPort, ThirdData.m_ServerId);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Small);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // GetLocalTexture can still return null after loading, so the default photo object is
            // kept visible in that case.
            PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if(smallInfo != null)
            {
                m_GoPhoto.SetActive(false);
                m_TexturePhoto.gameObject.SetActive(true);
                m_TexturePhoto.mainTexture = smallInfo.m_Texture;
            }
            else
            {
                m_GoPhoto.SetActive(true);
                m_TexturePhoto.gameObject.SetActive(false);
            }
        }
        else
        {
            m_GoPhoto.SetActive(true);
            m_TexturePhoto.gameObject.SetActive(false);
        }
        // Reached on every path that runs to the end, hiding the loading sprite whether or not a
        // photo was found.
        m_SpritePhotoLoading.SetActive(false);
    }

    private void ReleasePhoto()
    {
        // Releases by the stored player's role ID, so it is skipped when InitPersonInfo never
        // found a player.
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            PhotoLoader.ReleaseLocalTexture(m_Player.RoleAttr.RoleID, PhotoType.Small);
        }
    }

    #endregion

    #region Event

    /// <summary>
    /// 成就按钮
    /// </summary>
    private void OnClickAchieveBtn()
    {
        // Apart from ending signature input, this click does nothing.
        if (m_bIsInput)
        {
            OnFinishInput();
            return;
        }
    }

    /// <summary>
    /// 打开勋章
    /// </summary>
    private void OnClickMedalBtn()
    {
        // Clears the new-item tips before the input check, so it runs even when the click only
        // ends editing.
        m_BoardControl.CloseNewTips();

        if (m_bIsInput)
        {
            OnFinishInput();
            return;
        }

        // The switch is checked again at click time; when it is off, a tips box is shown instead
        // of the medal UI.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Medal))
        {
            m_BoardControl.HideBoard();
            UIMgr.ShowUISync(UIFlag.UI_Medal, null);
        }
        else
        {
            string tempMsg = SystemTips.GetTipsContent("Medal_NotOpen");
            TipsBoxMgr.ShowOKTipsBox(tempMsg, null);
        }
    }

    /// <summary>
    /// 打开萌宠
    /// </summary>
    private void OnClickMyPetBtn()
    {
        if (m_bIsInput)
        {
            OnFinishInput();
            return;
        }

        m_BoardControl.HideBoard();
        UIMgr.ShowUISync(UIFlag.UI_PetSystem, null);
    }

    /// <summary>
    /// 打开BuffBar,buff和心愿放在Buffbar里面，现在按钮放在个人版面
    /// </summary>
    private void OnClickBuffBtn()
    {
        if (m_bIsInput)
        {
            OnFinishInput();
            return;
        }

        // With the BuffBar switch off, the click is ignored without any message.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.BuffBar))
        {
            UIMgr.ShowUISync(UIFlag.UI_PlayerBuff, null);
        }
    }

    /// <summary>
    /// 打开更改星座
    /// </summary>
    private void OnClickConstellationBtn()
    {
        if (m_bIsInput)
        {
            OnFinishInput();
            return;
        }

        m_BoardControl.HideBoard();
        UIMgr.ShowUISync(UIFlag.UI_ChangeConstellation, null);
    }

    /// <summary>
    /// 打开更改昵称面板
    /// </summary>
    private void OnClickNameBtn()
    {
        if (m_bIsInput)
        {
            OnFinishInput();
            return;
        }

        // Unlike the other buttons, this opens a panel inside the board and does not hide the
        // board.
        m_ChangeName.gameObject.SetActive(true);
        m_ChangeName.InitChangeName();
    }

    /// <summary>
    /// 打开上传头像面板
    /// </summary>
    private void OnClickChangePhoto()
    {
        if (m_bIsInput)
        {
            OnFinishInput();
            return;
        }

        m_BoardControl.HideBoard();
        UIMgr.ShowUISync(UIFlag.UI_PhotoUpload, null);
    }

    #endregion

    #region Input signature event

    /// <summary>
    /// 输入框被点击事件
    /// </summary>
    private void OnStartInput()
    {
        m_bIsInput = true;
    }

    /// <summary>
    /// 输入框失去焦点事件
    /// </summary>
    private void OnFinishInput()
    {
        // Sends a change-signature message only when the edited text differs from the stored
        // signature according to CompareTo; it does not update RoleAttr.Signature itself. The
        // editing flag is cleared even when nothing is sent, for example when there is no player.
        if (m_bIsInput)
        {
            string changeSignature = m_InputSignature.text;
            if (m_Player != null && m_Player.RoleAttr != null && changeSignature.CompareTo(m_Player.RoleAttr.Signature) != 0)
            {
                GameMsg_C2S_ChangeSignature msg = new GameMsg_C2S_ChangeSignature();
                msg.m_strChangeSignature = changeSignature;
                NetworkMgr.SendMsg(msg);
            }
            m_bIsInput = false;
        }
    }


    #endregion

    #endregion
}
