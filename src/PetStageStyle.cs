/*
 * Sets up a pet on the dance stage. OnBodyCreated uses RoomData to decide whether the pet's owner
 * is a dancer; if not, the pet is hidden. For a dancer, an emotion sprite is built when the
 * package type allows it, and a coroutine loads a looping normal dance clip plus one-shot happy
 * and upset clips. SetPetMood plays the one-shot clips, SetPetEmotion shows an emotion sprite and
 * may report it, and Update runs the 5-second cooldown for throttled emotions. BeRemoved stops
 * loading, destroys the clips, releases the assets and destroys the sprite object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Network.SystemSetting;

/// <summary>
/// 兽兽舞台状态
/// </summary>
public class PetStageStyle : PetStyle
{
    /// <summary>
    /// Loader asset names for the three dance clips. Each is added before its load, so BeRemoved
    /// releases it even after a failed or interrupted load.
    /// </summary>
    private List<string> m_ListLoadedAniName = new List<string>();

    /// <summary>
    /// False when the owner is found among the room's audience or operators. The mood methods and
    /// the emotion display check it.
    /// </summary>
    private bool m_bIsDancer = false;
    /// <summary>
    /// Sprite component on a child object made in InitPetDanceEmotion. It stays null when the
    /// package type skipped creation, which stops SetPetEmotion from showing anything.
    /// </summary>
    private Pet_DanceEmotionSprite m_PetEmotion;

    #region 动作
    /// <summary>
    /// Clip keys in OwnerAni, separate from the loader asset names held in OwnerPetAniInfo.
    /// </summary>
    private string HappyAni
    {
        get { return "HappyAni"; }
    }
    private string UpsetAni
    {
        get { return "UpsetAni"; }
    }
    private string NormalAni
    {
        get { return "NormalAni"; }
    }
    #endregion

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Stage; }
    }

    public override bool NeedChatBubble
    {
        get { return true; }
    }

    #region 状态生命周期接口
    public override void OnAwake()
    {
        if (OwnerPet != null && OwnerPet.BodyCreated)
        {
            OnBodyCreated();
        }
    }
    public override void ReAwake()
    {
        if (OwnerPet != null && OwnerPet.PetAttr != null && OwnerPet.BodyCreated)
        {
            uint nOwnerID = OwnerPet.PetAttr.BelongID;
            // Unlike OnBodyCreated, which excludes audience and operators, this looks the owner up
            // in the dancer list, and only then returns to the normal loop.
            RoomPlayer roomPlayer = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, nOwnerID);
            if (roomPlayer != null)
            {
                if (OwnerAni != null && OwnerAni.GetClip(NormalAni) != null)
                {
                    OwnerAni.CrossFade(NormalAni);
                }
            }
        }
    }
    public override void OnBodyCreated()
    {
        base.OnBodyCreated();

        // Starts as a dancer and is cleared by either lookup below, so an owner absent from every
        // list still counts as a dancer.
        m_bIsDancer = true;
        if (OwnerPet != null && OwnerPet.PetAttr != null)
        {
            uint nOwnerID = OwnerPet.PetAttr.BelongID;
            RoomPlayer roomPlayer = RoomData.GetPlayerInfoByID(RoleRoomType.Audience, nOwnerID);
            if (roomPlayer != null)
            {
                m_bIsDancer = false;
            }

            roomPlayer = RoomData.GetPlayerInfoByID(RoleRoomType.Operator, nOwnerID);
            if (roomPlayer != null)
            {
                m_bIsDancer = false;
            }

            if (!m_bIsDancer)
            {
                // Non-dancers get no clips or sprite; the pet is only hidden.
                OwnerPet.IsToShow = false;
            }
            else
            {
                if (CommonValue.s_PackageType == Package_Type.All)
                {
                    InitPetDanceEmotion();
                }

                if (OwnerPetAniInfo != null)
                {
                    StartCoroutine("PrepareDanceAnimation");
                }
            }
        }
    }
    public override void BeRemoved()
    {
        base.BeRemoved();

        StopAllCoroutines();

        if (OwnerAni != null)
        {
            OwnerAni.Stop();

            DestroyClip(OwnerAni, HappyAni);
            DestroyClip(OwnerAni, UpsetAni);
            DestroyClip(OwnerAni, NormalAni);

            int nCount = m_ListLoadedAniName.Count;
            for (int i = 0; i < nCount; i++)
            {
                AnimationLoader.ReleaseSignleAnimation(m_ListLoadedAniName[i]);
            }
            m_ListLoadedAniName.Clear();
        }

        // The field is cleared before the object is destroyed, so SetPetEmotion's null check skips
        // it from then on.
        if (m_PetEmotion != null)
        {
            GameObject petEmotionObj = m_PetEmotion.gameObject;
            m_PetEmotion = null;
            Object.Destroy(petEmotionObj);
        }
    }

    /// <summary>
    /// Only Happy and Upset have clips. Any other mood, or a non-dancer, leaves the current
    /// animation playing.
    /// </summary>
    public void SetPetMood(PetDanceMood mood)
    {
        if (m_bIsDancer)
        {
            if (mood == PetDanceMood.Happy)
            {
                PlayHappyAnimation();
            }
            else if (mood == PetDanceMood.Upset)
            {
                PlayUpsetAnimation();
            }
        }
    }
    #endregion

    #region 情绪和互动
    /// <summary>
    /// Cooldown for throttled emotions. While m_bPlayEmotion is true, SetPetEmotion calls with
    /// needInterval show nothing and send nothing. Update counts m_nInterval down from 5.
    /// </summary>
    private bool m_bPlayEmotion = false;
    private float m_nInterval = 0;
    #endregion

    public void SetPetEmotion(PetDanceEmotion emotion, bool needSync = false, bool needInterval = false)
    {
        bool need_sync = needSync;

        if (m_bIsDancer && m_PetEmotion != null)
        {
            // With the pet system switched off, the sprite stays hidden whatever the player
            // setting says.
            bool isHidePetEmotion = true;
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem))
            {
                isHidePetEmotion = PlayerSetting.HidePetEmotion;
            }

            if (needInterval)
            {
                // Example: a throttled call at 0 seconds shows the sprite and arms 5 seconds.
                // Another call at 3 seconds shows nothing and sends no report, and a call at 6
                // seconds goes through again.
                if (!m_bPlayEmotion)
                {
                    m_bPlayEmotion = true;
                    m_nInterval = 5;
                    if (CommonValue.s_PackageType == Package_Type.All && !isHidePetEmotion && m_PetEmotion != null)
                    {
                        m_PetEmotion.AddEmotionSprite(emotion, 1.5f);
                    }
                }
                else
                {
                    need_sync = false;
                }
            }
            else
            {
                if (CommonValue.s_PackageType == Package_Type.All && !isHidePetEmotion && m_PetEmotion != null)
                {
                    m_PetEmotion.AddEmotionSprite(emotion, 1.5f);
                }
            }
        }

        // The report goes out when requested even if the pet is not a dancer or has no sprite;
        // only an active cooldown suppresses it.
        if (need_sync)
        {
            GameMsg_C2S_ReportPetDanceEmotion nMsg = new GameMsg_C2S_ReportPetDanceEmotion();
            // The emotion travels as its enum value narrowed to a byte.
            nMsg.m_nPetEmotionType = (byte)emotion;
            NetworkMgr.SendMsg(nMsg);
        }
    }

    /// <summary>
    /// 准备舞蹈动作
    /// </summary>
    private IEnumerator PrepareDanceAnimation()
    {
        IEnumerator itor = null;
        string strTempAniName = string.Empty;

        if (OwnerPetAniInfo != null)
        {
            strTempAniName = OwnerPetAniInfo.m_strDanceNormalAni;
            // The three clips load one after another. Normal plays as soon as it is ready, before
            // happy and upset finish loading.
            m_ListLoadedAniName.Add(strTempAniName);

            itor = AnimationLoader.LoadSingleAnimation(strTempAniName);
            while (itor.MoveNext()) yield return null;

            AnimationClip aniClip = AnimationLoader.GetAnimationClip(strTempAniName);
            if (aniClip != null)
            {
                OwnerAni.AddClip(aniClip, NormalAni);
                // Loop on layer 2 at full weight: this is the continuous dance that the one-shot
                // clips on layer 3 play over.
                OwnerAni[NormalAni].wrapMode = WrapMode.Loop;
                OwnerAni[NormalAni].layer = 2;
                OwnerAni[NormalAni].weight = 1;

                OwnerAni.CrossFade(NormalAni);
            }
            else
            {
                Debug.LogError("Can not Get Pet Normal Animation. Animation Name : " + strTempAniName);
            }

            strTempAniName = OwnerPetAniInfo.m_strDanceHappyAni;
            m_ListLoadedAniName.Add(strTempAniName);

            itor = AnimationLoader.LoadSingleAnimation(strTempAniName);
            while (itor.MoveNext()) yield return null;

            aniClip = AnimationLoader.GetAnimationClip(strTempAniName);
            if (aniClip != null)
            {
                OwnerAni.AddClip(aniClip, HappyAni);
                // Once, layer 3, weight 0: silent until PlayHappyAnimation crossfades it in. When
                // it ends, the normal loop on layer 2 shows again.
                OwnerAni[HappyAni].wrapMode = WrapMode.Once;
                OwnerAni[HappyAni].layer = 3;
                OwnerAni[HappyAni].weight = 0;
            }
            else
            {
                Debug.LogError("Can not Get Pet Happy Animation. Animation Name : " + strTempAniName);
            }

            strTempAniName = OwnerPetAniInfo.m_strDanceUpsetAni;
            m_ListLoadedAniName.Add(strTempAniName);

            itor = AnimationLoader.LoadSingleAnimation(strTempAniName);
            while (itor.MoveNext()) yield return null;

            aniClip = AnimationLoader.GetAnimationClip(strTempAniName);
            if (aniClip != null)
            {
                OwnerAni.AddClip(aniClip, UpsetAni);
                OwnerAni[UpsetAni].wrapMode = WrapMode.Once;
                OwnerAni[UpsetAni].layer = 3;
                OwnerAni[UpsetAni].weight = 0;
            }
            else
            {
                Debug.LogError("Can not Get Pet Upset Animation. Animation Name : " + strTempAniName);
            }
        }
    }

    private void Update()
    {
        if (m_bPlayEmotion)
        {
            // Counts down from the 5 set in SetPetEmotion. At 60 frames per second, about 300
            // frames pass before the flag clears and throttled emotions are accepted again.
            m_nInterval -= Time.deltaTime;
            if (m_nInterval <= 0)
            {
                m_nInterval = 0;
                m_bPlayEmotion = false;
            }
        }
    }

    #region 功能方法
    private void PlayHappyAnimation()
    {
        if (m_bIsDancer)
        {
            if (OwnerAni != null)
            {
                if (OwnerAni[HappyAni] != null)
                {
                    OwnerAni.CrossFade(HappyAni);
                }
                if (OwnerAni[NormalAni] != null)
                {
                    // Keeps the normal loop at full weight under the happy clip, so the dance
                    // continues when the clip ends.
                    OwnerAni.Blend(NormalAni, 1);
                }
            }
        }
    }
    private void PlayUpsetAnimation()
    {
        if (m_bIsDancer)
        {
            if (OwnerAni != null)
            {
                if (OwnerAni[UpsetAni] != null)
                {
                    OwnerAni.CrossFade(UpsetAni);
                }
                if (OwnerAni[NormalAni] != null)
                {
                    OwnerAni.Blend(NormalAni, 1);
                }
            }
        }
    }

    private void InitPetDanceEmotion()
    {
        if (m_PetEmotion == null)
        {
            GameObject PetEmotionObj = new GameObject("PetEmotion");
            // Parented under the pet's camera-facing pivot, 1.2 units above it, with x and y
            // scaled to 0.005.
            PetEmotionObj.transform.parent = OwnerPet.PetPivot.PivotLookCamera;
            PetEmotionObj.transform.localPosition = new Vector3(0, 1.2f, 0);
            PetEmotionObj.transform.localRotation = Quaternion.identity;
            PetEmotionObj.transform.localScale = new Vector3(0.005f, 0.005f, 1);

            m_PetEmotion = PetEmotionObj.AddComponent<Pet_DanceEmotionSprite>();
        }

        if (m_PetEmotion != null)
        {
            // The atlas is fetched again on every call, even when the sprite already exists. A
            // missing atlas leaves the sprite without one and logs an error.
            UIAtlas newAtlas = UIAtlasLoader.GetUIAtlas("pr_pet_bq") as UIAtlas;
            if (newAtlas != null)
            {
                m_PetEmotion.SetAtlas(newAtlas as UIAtlas);
            }
            else
            {
                Debug.LogError("Pet Stage Emotion Atlas not Exist. Atlas Name : pr_pet_bq");
            }
        }
    }
    #endregion
}
