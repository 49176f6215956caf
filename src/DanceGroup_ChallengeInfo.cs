/*
 * Drives the panel for one dance-group challenge storey, filling buttons, target text, the score
 * bar, rewards and the level, mode and music icons from a ChallengeStoreyWholeInfo.
 * InitChallengeInfo picks the not-started or no-effect view by storey state and sets up the board.
 * RefreshChallengeInfo always shows the effect view and plays the effect FSM once the icons are
 * loaded. Both call ClearChallengeInfo first, which stops running loads, resets every widget and
 * releases the mode and music atlases recorded by earlier loads. The storey state decides which
 * buttons appear and whether real scores are shown.
 */
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network.Music;
using LoveDance.Client.Network.DanceGroupChallenge;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Model;
using LoveDance.Client.Loader;
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////
//舞团挑战Info界面
///////////////////////////////////////////////////////////////////////////////
public class DanceGroup_ChallengeInfo : MonoBehaviour
{
    //---------------------------------------------------
    [SerializeField] private DanceGroup_ChallengeRewardList m_RewardList;
    [SerializeField] private DanceGroup_ChallengeBoard m_Board;      //挑战面板
    [SerializeField] private UILabel m_LabelTarget;                             //目标说明
    [SerializeField] private UILabel m_LabelTargetScore;                                    //目标分数
    [SerializeField] private UILabel m_LabelAdditional;                                     //加成总和
    [SerializeField] private UILabel m_LabelActiveValue;                                    //活跃度
    [SerializeField] private UILabel m_LabelChance;                                         //刷新机会  
    [SerializeField] private UISprite m_SpriteTargetBar;                                    //达标分数条
    /// <summary>
    /// Full width of the score bar, used as its x scale once the current score reaches the target.
    /// </summary>
    [SerializeField] private float m_nTargetBarLength;                                      //达标分数条长度
    [SerializeField] private UISprite m_SpriteLevel;                    //难度
    [SerializeField] private UISprite m_SpriteLevelDefault;                                 //默认难度
    [SerializeField] private UISprite m_SpriteMode;                     //模式
    [SerializeField] private UISprite m_SpriteModeDefault;                                  //默认模式
    [SerializeField] private UISprite m_SpriteMusic;                    //歌曲
    [SerializeField] private UISprite m_SpriteMusicDefault;                                 //默认歌曲
    [SerializeField] private UIImageButton m_BtnInspire;                 //鼓舞
    [SerializeField] private UIImageButton m_BtnChance;                  //刷新
    [SerializeField] private UIImageButton m_BtnPerpare;                 //准备
    [SerializeField] private UIImageButton m_BtnOpen;                   //开启
    [SerializeField] private UIImageButton m_BtnChallenge;             //挑战
    [SerializeField] private GameObject m_GoChallenge;                 //为挑战过
    [SerializeField] private UIAtlas m_AtlasDefault;                   //默认图集
    [SerializeField] private GameObject m_GoActiveValue;               //活跃度父物体
    [SerializeField] private GameObject m_GoNotStart;                  //未挑战阶段的物体父节点
    [SerializeField] private GameObject m_GoNoEffect;                  //未挑战阶段父节点
    [SerializeField] private GameObject m_GoEffect;                    //挑战阶段父节点
    [SerializeField] private PlayMakerFSM m_FsmEffect;                 //特效播放表
    //----------------------------------------------------------
    private ChallengeStoreyWholeInfo m_CurStoreyInfo = null;
    
    /// <summary>
    /// Names of the atlases that LoadMode and LoadMusic loaded and assigned; ClearChallengeInfo
    /// releases each non-empty name and resets it, so the next storey starts with none recorded.
    /// </summary>
    private string m_strModeAtlasName = string.Empty;
    private string m_strMusicAtlasName = string.Empty;
    //----------------------------------------------------------
    public ChallengeStoreyWholeInfo CurStoreyInfo
    {
        get { return m_CurStoreyInfo; }
    }
    //----------------------------------------------------------
    //初始化挑战信息1
    public void InitChallengeInfo(ChallengeStoreyWholeInfo storeyInfo)
    {
        // Clearing first stops any icon load still running for the previous storey and resets all
        // widgets, so the steps below only turn on what this storey uses; a null storeyInfo leaves
        // the panel in that cleared state.
        ClearChallengeInfo();
        if (storeyInfo != null)
        {
            m_CurStoreyInfo = storeyInfo;
            ArrangeBtn();
            SetTargetInfo();
            SetStageInfo();
            // Only the initial load sets up the board; RefreshChallengeInfo leaves it as it is.
            m_Board.InitBoard(storeyInfo.m_nStoreyIndex);
        }
    }
    //刷新挑战信息
    public void RefreshChallengeInfo(ChallengeStoreyWholeInfo storeyInfo)
    {
        ClearChallengeInfo();

        if (storeyInfo != null)
        {
            m_CurStoreyInfo = storeyInfo;
            ArrangeBtn();
            SetTargetInfo();
            // Unlike InitChallengeInfo, this always uses the effect view and the non-default
            // sprites, whatever the storey state.
            RefreshStageInfo();
        }
    }
    //刷新加成
    public void RefreshAdditional(ushort newAdditional)
    {
        if (m_CurStoreyInfo == null)
            return;
        // Updates are ignored unless the storey is in progress (state 1).
        if (m_CurStoreyInfo.m_nStoreyState == 1)
        {
            m_LabelAdditional.text = "+" + newAdditional.ToString() + "%";
        }
    }
    //刷新刷新机会
    public void RefreshChance(ushort curChance, ushort maxChance)
    {
        if (m_CurStoreyInfo == null)
            return;
        if (m_CurStoreyInfo.m_nStoreyState == 1)
        {
            // Example: a current count of 2 and a maximum of 5 give "2/5".
            m_LabelChance.text = curChance.ToString() + "/" + maxChance.ToString();
        }
    }
	
    //清除当前挑战关卡信息
    public void ClearChallengeInfo()
    {
        // Stopping coroutines first keeps a pending LoadMode or LoadMusic from assigning an atlas
        // to a sprite after it is cleared below.
        StopAllCoroutines();
        m_CurStoreyInfo = null;
        m_RewardList.ClearAllItem();
        m_BtnInspire.isEnabled = false;
        m_BtnChance.isEnabled = false;
        m_BtnPerpare.gameObject.SetActive(false);
        m_BtnOpen.gameObject.SetActive(false);
        m_GoActiveValue.SetActive(false);
        m_BtnChallenge.gameObject.SetActive(false);
        m_GoChallenge.SetActive(true);
        m_LabelTarget.text = SystemTips.GetTipsContent("Challenge_TargetContent_Empty");
        // Same placeholder SetTargetInfo uses for a not-started storey, with "0.00" matching its
        // F2 format.
        m_LabelTargetScore.text = SystemTips.GetTipsContent("Challenge_TargetScore", string.Empty, "???", "???", "0.00");
        m_LabelAdditional.text = "+0%";
        m_LabelActiveValue.text = string.Empty;
        m_LabelChance.text =  string.Empty;
        m_SpriteLevelDefault.gameObject.SetActive(false);
        m_SpriteModeDefault.atlas = null;
        m_SpriteModeDefault.gameObject.SetActive(true);
        m_SpriteMusicDefault.atlas = null;
        m_SpriteMusicDefault.gameObject.SetActive(true);
        m_SpriteLevel.gameObject.SetActive(false);
        m_SpriteMode.atlas = null;
        m_SpriteMode.gameObject.SetActive(false);
        m_SpriteMusic.atlas = null;
        m_SpriteMusic.gameObject.SetActive(false);
        m_GoNotStart.SetActive(false);
        m_GoNoEffect.SetActive(false);
        m_GoEffect.SetActive(false);
        // Releases only atlases that a load recorded, then forgets the name, so a second clear
        // does not release it again.
        if(!string.IsNullOrEmpty(m_strModeAtlasName))
        {
            UIAtlasLoader.ReleaseUIAtlas(m_strModeAtlasName);
            m_strModeAtlasName = string.Empty;  
        }
        if(!string.IsNullOrEmpty(m_strMusicAtlasName))
        {
            UIAtlasLoader.ReleaseUIAtlas(m_strMusicAtlasName);
            m_strMusicAtlasName = string.Empty;
        }
    }
    //安排按钮的激活与否
    private void ArrangeBtn()
    {
        if (m_CurStoreyInfo == null)
            return;

        // Filled for every state, from the storey's active value and the group's current active
        // value.
        m_LabelActiveValue.text = SystemTips.GetTipsContent("Challenge_ActiveValue", string.Empty, m_CurStoreyInfo.m_nActiveValue.ToString(), MyDanceGroupData.m_MyGroupInfo.m_nDanceGroupActiveValue.ToString());
        //0任务未开始，1任务进行中，2任务已结束
        if (m_CurStoreyInfo.m_nStoreyState == 0)
        {
            m_BtnInspire.isEnabled = false;
            m_BtnChance.isEnabled = false;
            // Positions 3 and 4 get the open button and the active-value display; every other
            // position gets the prepare button instead.
            if (MyDanceGroupData.m_MyPosition == 4 || MyDanceGroupData.m_MyPosition == 3)
            {
                m_BtnOpen.gameObject.SetActive(true);
                m_GoActiveValue.SetActive(true);
                m_BtnPerpare.gameObject.SetActive(false);
                m_BtnChallenge.gameObject.SetActive(false);
                m_GoChallenge.SetActive(false);
                m_LabelChance.text =  string.Empty;
            }
            else
            {
                m_BtnOpen.gameObject.SetActive(false);
                m_GoActiveValue.SetActive(false);
                m_BtnPerpare.gameObject.SetActive(true);
                m_BtnChallenge.gameObject.SetActive(false);
                m_GoChallenge.SetActive(false);
                m_LabelChance.text =  string.Empty;
            }
        }
        else if (m_CurStoreyInfo.m_nStoreyState == 1)
        {
            // In progress: inspire and refresh are enabled, the challenge button shows, and the
            // chance label takes the storey's counts, e.g. 1 of 3 gives "1/3".
            m_BtnInspire.isEnabled = true;
            m_BtnChance.isEnabled = true;
            m_BtnOpen.gameObject.SetActive(false);
            m_GoActiveValue.SetActive(false);
            m_BtnPerpare.gameObject.SetActive(false);
            m_BtnChallenge.gameObject.SetActive(true);
            m_GoChallenge.SetActive(false);
            m_LabelChance.text = m_CurStoreyInfo.m_nCurChance.ToString() + "/" + m_CurStoreyInfo.m_nMaxChance.ToString();
        }
        else if (m_CurStoreyInfo.m_nStoreyState == 2)
        {
            // Ended: every action is off and m_GoChallenge is shown, as after ClearChallengeInfo.
            // A state other than 0, 1 or 2 matches no branch and keeps the cleared layout.
            m_BtnInspire.isEnabled = false;
            m_BtnChance.isEnabled = false;
            m_BtnOpen.gameObject.SetActive(false);
            m_GoActiveValue.SetActive(false);
            m_BtnPerpare.gameObject.SetActive(false);
            m_BtnChallenge.gameObject.SetActive(false);
            m_GoChallenge.SetActive(true);
            m_LabelChance.text = string.Empty;
        }
    }
    //设置目标信息
    private void SetTargetInfo()
    {
        if (m_CurStoreyInfo == null)
            return;

        // A not-started storey shows placeholders and hides the bar; any other state shows real
        // scores.
        if (m_CurStoreyInfo.m_nStoreyState == 0)
        {
            m_LabelTarget.text = SystemTips.GetTipsContent("Challenge_TargetContent_Empty");
            float EmptyScore = 0;
            m_LabelTargetScore.text = SystemTips.GetTipsContent("Challenge_TargetScore", string.Empty, "???", "???", EmptyScore.ToString("F2"));
            m_LabelAdditional.text = "+0%";
            m_SpriteTargetBar.gameObject.SetActive(false);
        }
        else
        {
            // Target type 0 uses the total-score tip and type 1 the perfect-count tip; any other
            // type keeps the empty-target text set by ClearChallengeInfo.
            if (m_CurStoreyInfo.m_nTargetType == 0)
            {
                m_LabelTarget.text = SystemTips.GetTipsContent("Challenge_TotalScore", string.Empty, m_CurStoreyInfo.m_nTargetScore.ToString());
            }
            else if (m_CurStoreyInfo.m_nTargetType == 1)
            {
                m_LabelTarget.text = SystemTips.GetTipsContent("Challenge_PerfectCount", string.Empty, m_CurStoreyInfo.m_nTargetScore.ToString());
            }
            // This is float division, so a target of 0 yields infinity or NaN instead of throwing.
            // Example: current 750 and target 1000 give 0.75, shown as "0.75".
            float rate = (float)m_CurStoreyInfo.m_nCurrentScore/(float)m_CurStoreyInfo.m_nTargetScore;
            m_LabelTargetScore.text = SystemTips.GetTipsContent("Challenge_TargetScore", string.Empty, m_CurStoreyInfo.m_nCurrentScore.ToString(),
                m_CurStoreyInfo.m_nTargetScore.ToString(),rate.ToString("F2"));
            m_LabelAdditional.text = "+" + m_CurStoreyInfo.m_nAdditional.ToString() + "%";

            ShowTargetBar(m_CurStoreyInfo.m_nCurrentScore, m_CurStoreyInfo.m_nTargetScore);
        }
    }
    //显示目标条
    private void ShowTargetBar(uint curScore, uint targetScore)
    {
        // A zero target would divide by zero below, so the bar is hidden and an error is logged
        // instead.
        if (targetScore > 0)
        {
            //curscore 大于等于目标分数则停止在目标处
            if (curScore >= targetScore)
            {
                // Clamping keeps the bar from growing past its full length: a current score of
                // 1200 against a target of 1000 is drawn as 1000.
                curScore = targetScore;
            }
            // Example: current 750, target 1000 and a full length of 200 give an x scale of 150,
            // with y fixed at 16.
            float barLength = (float)curScore / (float)targetScore * m_nTargetBarLength;
            // A score of 0 gives length 0, and the bar is hidden rather than drawn with zero
            // width.
            if (barLength > 0)
            {
                m_SpriteTargetBar.gameObject.SetActive(true);
                m_SpriteTargetBar.transform.localScale = new Vector3(barLength, 16, 1);
            }
            else
            {
                m_SpriteTargetBar.gameObject.SetActive(false);
            }
        }
        else
        {
            m_SpriteTargetBar.gameObject.SetActive(false);
            Debug.LogError("Target Score can not be 0 !");
        }
    }
    //设置关卡信息
    private void SetStageInfo()
    {
        if (m_CurStoreyInfo != null)
        {
            // Not started: only rewards are listed, with no level, mode or music icons.
            if (m_CurStoreyInfo.m_nStoreyState == 0)
            {
                m_GoEffect.SetActive(false);
                m_GoNoEffect.SetActive(false);
                m_GoNotStart.SetActive(true);

                // Stops any running stage load before starting another, so two loads never write
                // the same sprites and atlas names at once.
                StopAllCoroutines();
                LoadReward();
            }
            else
            {
                m_GoEffect.SetActive(false);
                m_GoNotStart.SetActive(false);
                m_GoNoEffect.SetActive(true);

                StopAllCoroutines();
                StartCoroutine(LoadStage());
            }
        }
    }
    //刷新关卡信息
    private void RefreshStageInfo()
    {
        if (m_CurStoreyInfo != null)
        {
            //1.挑战阶段
            m_GoEffect.SetActive(true);
            m_GoNotStart.SetActive(false);
            m_GoNoEffect.SetActive(false);

            // Same guard as SetStageInfo: a second refresh cancels the first before its icons
            // finish.
            StopAllCoroutines();
            StartCoroutine(RefreshStage());
        }
    }

    //根据难度获取精灵名字获
    private string GetSpriteNameByLevel(byte level)
    {
        // Levels 1 to 3 map to sprite names; any other level returns an empty name.
        string spName = string.Empty;
        if (level == 1)
        {
            spName = "slt_jd";
        }
        else if (level == 2)
        {
            spName = "slt_pt";
        }
        else if (level == 3)
        {
            spName = "slt_kn";
        }
        return spName;
    }
    //刷新关卡信息
    IEnumerator RefreshStage()
    {
        IEnumerator itor = null;

        if (m_CurStoreyInfo != null)
        {
            //刷新奖励
            LoadReward();

            //设置难度
            m_SpriteLevel.gameObject.SetActive(true);
            string tempSpName = GetSpriteNameByLevel(m_CurStoreyInfo.m_nLevel);
            m_SpriteLevel.spriteName = tempSpName;
            
            m_SpriteMode.gameObject.SetActive(true);
            itor = LoadMode(m_CurStoreyInfo.m_nMode, m_SpriteMode);
            // Drives the inner loader by hand, yielding one frame per step, so the mode icon
            // finishes before the music icon starts. The inner yield values are dropped, and each
            // step waits exactly one frame.
            while (itor.MoveNext())
                yield return null;

            m_SpriteMusic.gameObject.SetActive(true);
            itor = LoadMusic(m_CurStoreyInfo.m_nMusicID, m_SpriteMusic);
            while (itor.MoveNext())
                yield return null;

            // The effect event fires only after both icon loads have run to the end, whether or
            // not they found their atlas.
            m_FsmEffect.SendEvent("play");
        }
    }

    //加载关卡
    IEnumerator LoadStage()
    {
        IEnumerator itor = null;

        if (m_CurStoreyInfo != null)
        {
            //刷新奖励
            LoadReward();

            //设置难度
            m_SpriteLevelDefault.gameObject.SetActive(true);
            string tempSpName = GetSpriteNameByLevel(m_CurStoreyInfo.m_nLevel);
            m_SpriteLevelDefault.spriteName = tempSpName;
            
            // Same order as RefreshStage, but on the default sprites and without the effect event.
            m_SpriteModeDefault.gameObject.SetActive(true);
            itor = LoadMode(m_CurStoreyInfo.m_nMode, m_SpriteModeDefault);
            while (itor.MoveNext())
                yield return null;

            m_SpriteMusicDefault.gameObject.SetActive(true);
            itor = LoadMusic(m_CurStoreyInfo.m_nMusicID, m_SpriteMusicDefault);
            while (itor.MoveNext())
                yield return null;
        }
    }
    //读取模式
    IEnumerator LoadMode(byte mode, UISprite sprite)
    {
        // The mode ID is looked up in the model data; a missing entry only logs an error and
        // leaves the sprite without an atlas.
        CModelInfo modeInfo = ModelDataMgr.GetModelByID(mode);
        if (modeInfo != null)
        {
            IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(modeInfo.m_strChooseMusicAtlas);

            // Waits for the async atlas load to finish before fetching the atlas by name.
            while (itor.MoveNext())
                yield return null;

            UIAtlas atlas = UIAtlasLoader.GetUIAtlas(modeInfo.m_strChooseMusicAtlas) as UIAtlas;
            if (atlas != null)
            {
                // Recorded only on success, so ClearChallengeInfo releases only atlases that were
                // assigned to a sprite.
                m_strModeAtlasName = modeInfo.m_strChooseMusicAtlas;
                sprite.atlas = atlas;
                sprite.spriteName = modeInfo.m_strChooseMusicIcon;
            }
            else
            {
                Debug.LogError("Atlas is not exist! Atlas name : " +modeInfo.m_strChooseMusicAtlas);
            }
            
        }
        else
        {
            Debug.LogError("ModeInfo is not exist! ModeID: " + mode);
        }
    }
    //读取歌曲
    IEnumerator LoadMusic(ushort musicID, UISprite sprite)
    {
        // Mirrors LoadMode, using the music's own atlas and icon and recording the name in
        // m_strMusicAtlasName.
        CMusicInfo musicinfo = CMusicInfoManager.MusicDataMgr.GetMusicByID(musicID);
        if (musicinfo != null)
        {
            IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(musicinfo.m_strAtlas);

            while (itor.MoveNext())
                yield return null;

            UIAtlas atlas = UIAtlasLoader.GetUIAtlas(musicinfo.m_strAtlas) as UIAtlas;
            if (atlas != null)
            {
                m_strMusicAtlasName = musicinfo.m_strAtlas;
                sprite.atlas = atlas;
                sprite.spriteName = musicinfo.m_strIcon;
            }
            else
            {
                Debug.LogError("Atlas is not exist! Atlas name : " + musicinfo.m_strAtlas);
            }
        }
        else
        {
            Debug.LogError("MusicInfo is not exist! MusicID: " + musicID);
        }
    }

    //加载奖励
    private void LoadReward()
    {
        // Called for a not-started storey and by both stage loaders, so rewards are listed in
        // every state.
        if (m_CurStoreyInfo != null)
        {
            m_RewardList.InitRewardList(m_CurStoreyInfo.m_ListReward);
        }
    }
    //--------------------------------

}
