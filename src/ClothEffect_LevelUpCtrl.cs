/*
 * A window for upgrading a cloth item's effect to its next level. Show stores the chosen item type
 * and starts a coroutine that builds a part-player and fills the window. RefreshWnd looks up the
 * item, loads a preview of the next-level effect, and fills the cost list and the money label. The
 * level-up button sends the item's column and slot to the server; a success reply reloads the
 * window and a failure reply shows a tip box. Preview and main panels slide by chained iTween
 * callbacks, and guide arrows follow the guide step. A serializable helper class shows one item's
 * icon, name and effect level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Loader;
using LoveDance.Client.Common.Messengers;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;

/// <summary>
/// Implements IClothEffectPickItemListener so the pick control can report the chosen item through
/// OnChooseItem; this is the only path besides Show and server replies that changes
/// m_CurSelectItemType.
/// </summary>
public class ClothEffect_LevelUpCtrl : NetMonoBehaviour, IClothEffectPickItemListener
{
	[SerializeField]
	private UIClothEffect_Ctrl m_ClothEffectCtrl;
	[SerializeField]
	private ClotEffectLevelUp_StuffList m_StuffList;
	[SerializeField]
	private ClothEffect_PickCtrl m_PickCtrl;
	[SerializeField]
	private ClothEffect_PreviewCtrl m_PreviewCtrl;
	[SerializeField]
	private UIiTweenParm m_MainUITween;
	[SerializeField]
	private UIiTweenParm m_PreviewTween;
	[SerializeField]
	private GameObject m_GoMoney;
	[SerializeField]
	private GameObject m_GoNoMoney;
	[SerializeField]
	private UISprite m_SpriteMoneyType;
	[SerializeField]
	private UILabel m_LabelMoney;
	[SerializeField]
	private UIImageButton m_BtnLevelUp;
	[SerializeField]
	private UILabel m_LabelLevelUp;
	[SerializeField]
	private GameObject m_GuideCloth;
	[SerializeField]
	private GameObject m_GuideLevelUp;
	[SerializeField]
	private UIImageButton m_BtnHelp;
	[SerializeField]
	private UILabel m_LabelPreInfo;
	[SerializeField]
	private Transform m_NewGuideDockCloth;
	[SerializeField]
	private Transform m_NewGuideDockLevelUp;
	[SerializeField]
	private Transform m_NewGuideDockClose;
	private uint m_CurSelectItemType = 0; // player select item type
	private ClothEffectInfo m_CurEffectInfo = null; // player select effect info
	private ItemCloth_Type m_ShowClothType = ItemCloth_Type.ItemCloth_Type_Begin; // cloth type shown in preview
	/// <summary>
	/// Made by PrepareUI on each Show and destroyed by Hide; RefreshWnd loads the preview into it
	/// or releases it.
	/// </summary>
	private PartPlayer m_PartPlayer = null;
	/// <summary>
	/// True once the preview panel has been slid in; the tween callbacks read it to decide which
	/// way the chain continues.
	/// </summary>
	private bool m_IsShowPreview = false;
	/// <summary>
	/// Written only inside GetMoneySpriteName, which runs only when the cost has money, and read by
	/// OnLevelupEffectFail to name the currency.
	/// </summary>
	private Money_Type m_MoneyType;
	/// <summary>
	/// Set from the selected cloth's position in RefreshWnd and handed to the pick control so its
	/// list opens on the matching category.
	/// </summary>
	private ClothEffectFilter m_CurFilter;
	
	// show ui
	public void Show(uint itemId)
	{
		// Set before the coroutine starts because PrepareUI reads this field when it calls
		// RefreshWnd.
		m_CurSelectItemType = itemId;
		gameObject.SetActive(true);	
		AddEventListenser();
        ShowNewGuideArrow();
        // Started by name because Hide and RefreshStuff stop it by name, and Unity's
        // StopCoroutine(string) only stops coroutines started by string.
        StartCoroutine("PrepareUI");
	}
	
	// hide ui
	public void Hide()
	{
		m_CurSelectItemType = 0;
		
		// Stops any loading still running so it won't touch the part-player that is destroyed just
		// below.
		StopCoroutine("PrepareUI");
        StopCoroutine("RefreshWnd");
	
		gameObject.SetActive(false);
		
		if (m_PartPlayer != null)
		{
			m_PartPlayer.DestroyPlayer();
			m_PartPlayer = null;
		}
		
		RemveEventListener();
        HideNewGuideArrow();
	}
	
	public void Init()
	{
		gameObject.SetActive(false);
	}
	
	// when pick item choose item
	public void OnChooseItem(uint itemType)
	{
		// Choosing the type already shown skips the reload, but the guide arrow is still
		// re-evaluated.
		if (m_CurSelectItemType != itemType)
		{
			m_CurSelectItemType = itemType;
			
			RefreshStuff(m_CurSelectItemType);			
		}
		
        ShowNewGuideArrow();
	}
	
	private void AddEventListenser()
	{
        Messenger.AddListener("NewGuide_ShowGuideArrow_OnCloseClothEffectLevelUp", ShowNewGuideArrow);
        Messenger.AddListener("Close_ClothEffectSuc", RefershOnCloseClotheffectSuc);
	}
	
	private void RemveEventListener()
	{
		Messenger.RemoveListener("NewGuide_ShowGuideArrow_OnCloseClothEffectLevelUp", ShowNewGuideArrow);
        Messenger.RemoveListener("Close_ClothEffectSuc", RefershOnCloseClotheffectSuc);
	}
	
	// Use this for initialization
	void Start () 
	{
		// Registered once in Start and not in Show, so replies are handled even while the window
		// is hidden.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LevelUpEffectResult, OnLevelUpResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LevelUpEffectFail, OnLevelupEffectFail);
	}
	
	private void OnLevelUpResult(GameMsgBase msg)
	{
		GameMsg_S2C_LevelUpEffectResult rMsg = msg as GameMsg_S2C_LevelUpEffectResult;
		if (rMsg != null)
		{
			ClothEffectInfo nextEffectInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetNextLevelEffect(rMsg.m_EffectId);
			// When the upgraded effect has no further level the selection is cleared, which makes
			// SetBtnState disable the button and SetGuideState show the cloth-picking hint.
			if (nextEffectInfo == null)
			{
				m_CurSelectItemType = 0;	
			}
            // Refreshes with m_CurSelectItemType, so a cleared selection resets the stuff list
            // and preview while a kept one shows the cloth's next level.
            RefreshStuff(m_CurSelectItemType);

            if (InGuide())
            {
                // Reports UF_ClothEffectLevelUp only while in the guide; DONT_REQUIRE_LISTENER keeps
                // the broadcast from failing when nothing listens.
                Messenger<uint>.Broadcast("QuestFunction", (uint)LoveDance.Client.Data.Quest.CompleteUseFunction.UF_ClothEffectLevelUp, MessengerMode.DONT_REQUIRE_LISTENER);
            }		
		}
	}
	
	private void OnLevelupEffectFail(GameMsgBase msg)
	{
		GameMsg_S2C_LevelUpEffectFail rMsg = msg as GameMsg_S2C_LevelUpEffectFail;
		if (rMsg != null)
		{
    		string tips = SystemTips.GetTipsContent("ClothEffect_LevelUpFail");
			// Code 55 is the only error whose tip gets the spent currency's name as an argument;
			// every other code uses its "ItemError_" tip as is, appended after the generic failure
			// text.
			if (rMsg.m_nError == 55)
			{
				string spendMoneyName = string.Empty;
				if (m_MoneyType == Money_Type.GoldCoin)
				{
					spendMoneyName = SystemTips.GetTipsContent("Goods_Gold");
				}
				else if (m_MoneyType == Money_Type.MB)
				{
					spendMoneyName = SystemTips.GetTipsContent("Goods_Mcoin");
				}
				else if (m_MoneyType == Money_Type.MBbind)
				{
					spendMoneyName = SystemTips.GetTipsContent("Goods_MbindCoin");
				}
				tips += SystemTips.GetTipsContent("ItemError_" + rMsg.m_nError, string.Empty, spendMoneyName);
			}
			else
			{
				tips += SystemTips.GetTipsContent("ItemError_" + rMsg.m_nError);
			}
			TipsBoxMgr.ShowOKTipsBox(tips, null);
		}
	}

    private void RefershOnCloseClotheffectSuc()
    {
        RefreshStuff(m_CurSelectItemType);
    }

	private void RefreshStuff(uint selectItemType)
	{
		// Started by name so Hide can stop it with StopCoroutine("RefreshWnd"); the string form
		// passes only one argument, hence the object parameter unboxed in RefreshWnd. Any earlier
		// run still loading is stopped first, so only the latest choice is loaded.
		StopCoroutine("PrepareUI");
		StopCoroutine("RefreshWnd");
		StartCoroutine("RefreshWnd", selectItemType); 
	}

	private IEnumerator PrepareUI()
	{
		m_PartPlayer = PartPlayer.CreatePartPlayer();
	
		m_MainUITween.transform.localPosition = m_MainUITween.from;
		m_PreviewTween.transform.localPosition = m_PreviewTween.from;			
		m_IsShowPreview = false;
				
		if (m_PickCtrl != null)
		{
			m_PickCtrl.Init();	
		}
		
		if (m_StuffList != null)
		{
			m_StuffList.Hide();	
		}		
		
		// Runs RefreshWnd by hand inside this coroutine, yielding one frame per step, so that
		// stopping PrepareUI also stops the nested refresh.
		IEnumerator itor = RefreshWnd(m_CurSelectItemType);
		while(itor.MoveNext())
		{
			yield return null;
		}
	}
	
	private IEnumerator RefreshWnd(object o)
	{
		// The unbox needs a boxed uint; both RefreshStuff and PrepareUI pass a uint, so the cast
		// holds.
		uint curSelectItemType = (uint)o;		
		// Button and guide states depend only on m_CurSelectItemType, so they update at once,
		// before any loading.
		SetBtnState();
		SetGuideState();
		
		IEnumerator itor = null;
		uint curEffectId = 0;
		uint nextLevelEffectId = 0;
		bool showPreview = false;
		bool showPlayer = false;		
		Money_Type moneyType = Money_Type.None;
		uint moneyNum = 0;
		
		// get show id
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (mainPlayer != null && mainPlayer.RoleItem != null)
		{
			CItemBase item = mainPlayer.RoleItem.GetItemByType(curSelectItemType);
			// Only a cloth that is a CEquipItem gets a preview; anything else, or a missing item,
			// leaves showPreview false and the part-player is released below.
			if (item != null && item.IsCloth())
			{
				CEquipItem equipItem = item as CEquipItem;
				if (equipItem != null)
				{						
					showPreview = true;	
					curEffectId = equipItem.m_EffectId;
					ClothEffectLevelUpInfo levelUpInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetLevelUpInfo(equipItem.m_EffectId);
					if (levelUpInfo != null)
					{
						nextLevelEffectId = levelUpInfo.m_NextLevelEffectId;	
					}
					
					// The filter follows the cloth's position, for example a leg cloth gives Pant.
					m_CurFilter = GetChooseFilter((ItemCloth_Type)equipItem.GetClothPos());
				}
			}
					
			if (showPreview)
			{
				if (item.ItemInfo != null)
				{
					string partRes = item.ItemInfo.m_strAtlas + ".clh";
					// Loads with the next level's effect id, not the current one, so the preview
					// shows what the upgrade gives; if there is no level-up entry the id stays 0.
					itor = m_PartPlayer.Load(item.ItemInfo.m_ClothColor, partRes, (ItemCloth_Type)item.ItemInfo.GetClothPos(), nextLevelEffectId, mainPlayer.RoleAttr.IsBoy);
					// Steps through the load one frame at a time; showPlayer is set only after the
					// whole load has run.
					while(itor.MoveNext())
					{
						yield return null;
					}
					showPlayer = true;	
					m_ShowClothType = (ItemCloth_Type)item.ItemInfo.GetClothPos();
				}
			}		
			else
			{
				m_PartPlayer.Release();
			}	

			// get cloth level up info
			m_CurEffectInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(curEffectId);
			// GetLevelCostItem gives an empty cost object when data is missing, and then
			// InitItemList gets that object's list.
			ClothEffectLevelUpCostInfo levelUpConst = GetLevelCostItem(m_CurEffectInfo);			
			if (m_StuffList != null && levelUpConst != null)
			{
				m_StuffList.InitItemList(levelUpConst.m_ListLevelCostItem);
				moneyType = (Money_Type)levelUpConst.m_LevelCostMoneyType;
				moneyNum = levelUpConst.m_LevelCostMoneyNum;
			}
			
			// set item icon
			CItemBase itemBase = mainPlayer.RoleItem.GetItemByType(curSelectItemType);
			// The item is fetched again here, so the icon also updates when the item isn't a cloth
			// or is null, which clears it to the default.
			m_StuffList.InitIcon(itemBase);
		}
		
		// set money cost
		SetMoneyCost(moneyType, moneyNum);
		
		// set button
		m_BtnHelp.isEnabled = !showPlayer;
		if (showPlayer)
		{
			// Falls back to level 1 in the preview text when the next effect has no info.
			ushort nextLevel = 1;
			ClothEffectInfo levelUpInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(nextLevelEffectId);
			if (levelUpInfo != null)
			{
				nextLevel = levelUpInfo.m_Level;		
			}
			
			m_LabelPreInfo.text = SystemTips.GetTipsContent("ClothEffect_LevelUpPreview", string.Empty, nextLevel.ToString());
			
			// The first time, the preview panel slides in and the chain of tween callbacks later
			// calls m_PreviewCtrl.Show; once it is open, the preview is refreshed directly.
			if (!m_IsShowPreview)
			{
				OnTween("PreviewTweenEnd", m_PreviewTween.gameObject, m_PreviewTween.to);
				m_IsShowPreview = true;
			}
			else
			{
				m_PreviewCtrl.Show(m_ShowClothType, m_PartPlayer);	
			}
		}
		else
		{
			if (m_IsShowPreview)
			{
				// Sliding the main panel back starts the reverse chain: TweenEnd then slides the
				// preview panel out.
				OnTween("TweenEnd", m_MainUITween.gameObject, m_MainUITween.from);
				m_IsShowPreview = false;
			}
		}
	}
	
	private ClothEffectLevelUpCostInfo GetLevelCostItem(ClothEffectInfo effectInfo)
	{
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null)
		{
			if (effectInfo != null)
			{
				ClothEffectLevelUpInfo levelUpInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetLevelUpInfo(effectInfo.m_EffectID);
				if (levelUpInfo != null)
				{
					ClothEffectHandbookProgress progress = player.RoleItem.GetClothEffectHandbookcProgress(effectInfo.m_SuitID);
					uint completeProgress = progress.m_CompleteProgress;
					// Below 100 the regular cost applies; at 100 or above, the discounted cost
					// from the level-up info applies.
					if (completeProgress < 100)
					{
						return levelUpInfo.m_LevelUpCostInfo;	
					}
					else
					{
						return levelUpInfo.m_DiscountsLevelUpCostInfo;	
					}
				}
			}
		}
		else
		{
			Debug.LogError("ClothEffect_LevelUpCtrl GetLevelCostItem, NewPlayer can not be null.");	
		}
		// A missing player or missing level-up data gives an empty cost info rather than null; a
		// null cost stored in the level-up info is still returned as null.
		return new ClothEffectLevelUpCostInfo();
	}
	
	private void OnClickClose()
	{
		Hide();
		if (m_ClothEffectCtrl != null)
		{
			m_ClothEffectCtrl.BackToMainUI();			
		}
	}
	
	private void OnClickLevelUp()
	{
		// m_CurEffectInfo is null when the selected item has no effect info, so no request is
		// sent.
		if (m_CurEffectInfo == null)
			return;
		
		SureLevelUp();
	}
	
	private void OnClickPickItem()
	{
		if (m_PickCtrl != null)
		{
			IClothEffectSeed seed = new ClothEffectLevelUpSeed(CommonLogicData.MainPlayer.RoleItem);
			// An empty cloth list shows a tip instead of opening the picker; during the guide the
			// picker also gets the guide's item type for the player's gender.
			if (seed.GetClothList().Count > 0)
			{
				m_PickCtrl.Show(true, m_CurSelectItemType, m_CurFilter, seed, this, InGuide(), GetGuideItemType(1, CommonLogicData.MainPlayer.RoleAttr.IsBoy));
			}
			else
			{
				string tips = SystemTips.GetTipsContent("ClothEffect_LevelupNoCloth");
				TipsBoxMgr.ShowOKTipsBox(tips, null);
			}
		}
	}
	
	private void SureLevelUp()
	{
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (mainPlayer != null)
		{
			CItemBase itemBase = mainPlayer.RoleItem.GetItemByType(m_CurSelectItemType);
			if (itemBase != null)
			{
				GameMsg_C2S_LevelUpEffect sendMsg = new GameMsg_C2S_LevelUpEffect();
				// The server finds the item by its bag column and slot, read from the item object.
				sendMsg.m_nColumn = itemBase.m_nColumn;
				sendMsg.m_nSlot = itemBase.m_nIndex;
				NetworkMgr.SendMsg(sendMsg);
			}
		}
		else
		{
			Debug.LogError("ClothEffect_LevelUpCtrl SureLevelUp, PlayerBase can not be null.");	
		}
	}
	
	private void ShowLevelUpTips()
	{
		string tips = SystemTips.GetTipsContent(string.Empty);
		TipsBoxMgr.ShowYesNoTipsBox(tips, RequestLevelUpEffect, null);
	}
	
	private void RequestLevelUpEffect()
	{		
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (mainPlayer != null)
		{
			GameMsg_C2S_LevelUpEffect sendMsg = new GameMsg_C2S_LevelUpEffect();
			sendMsg.m_nColumn = mainPlayer.RoleItem.GetItemColumn(m_CurSelectItemType);
			sendMsg.m_nSlot = mainPlayer.RoleItem.GetItemSlot(m_CurSelectItemType);
			NetworkMgr.SendMsg(sendMsg);
		}
		else
		{
			Debug.LogError("ClothEffect_LevelUpCtrl RequestLevelUpEffect, NewPlayer can not be null.");	
		}
	}
	
	private void PreviewTweenEnd()
	{
		if (m_IsShowPreview)
		{
			OnTween("TweenEnd", m_MainUITween.gameObject, m_MainUITween.to);	
		}
	}
	
	private void TweenEnd()
	{
		if (m_IsShowPreview)
		{
			m_PreviewCtrl.Show(m_ShowClothType, m_PartPlayer);				
		}
		else
		{
			OnTween("PreviewTweenEnd", m_PreviewTween.gameObject, m_PreviewTween.from);	
		}
	}
	
	/// <summary>
	/// iTween calls finishMethod by name on this object when the 0.2-second linear move of
	/// tweenGo's local position ends; the callbacks PreviewTweenEnd and TweenEnd chain the two
	/// panels one after the other.
	/// </summary>
	private void OnTween(string finishMethod, GameObject tweenGo, Vector3 pos)
	{
		Hashtable table = new Hashtable();
		table.Add("position", pos);
		table.Add("time", 0.2f);
		table.Add("oncompletetarget", gameObject);
		table.Add("oncomplete", finishMethod);
		table.Add("islocal", true);
		table.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(tweenGo, table);	
	}
	
	private void SetMoneyCost(Money_Type moneyType, uint moneyNumber)
	{
		// A zero cost hides the money widgets and shows the no-money object instead; the layout is
		// still recalculated from the label's old text.
		if (moneyNumber > 0)
		{
			m_GoMoney.SetActive(true);
			m_GoNoMoney.SetActive(false);
			m_LabelMoney.text = moneyNumber.ToString();
			string spriteName = GetMoneySpriteName(moneyType);
			m_SpriteMoneyType.spriteName = spriteName;
		}
		else
		{
			m_GoNoMoney.SetActive(true);
			m_GoMoney.SetActive(false);		
		}
		RefreshMoneyPos();		
	}
	
	private string GetMoneySpriteName(Money_Type moneyType)
	{
		m_MoneyType = moneyType;
		if (moneyType == Money_Type.GoldCoin)
		{
			return "shangcheng_quan";
		}
		else if (moneyType == Money_Type.MB)
		{
			return "shangcheng_M";
		}
		// Any other type, including None, gets the bound-coin sprite.
		return "shangcheng_M_bd";
	}
	
	private ClothEffectFilter GetChooseFilter(ItemCloth_Type clothType)
	{
		if (clothType == ItemCloth_Type.ItemCloth_Type_Body)
		{
			return ClothEffectFilter.Coat;
		}
		else if (clothType == ItemCloth_Type.ItemCloth_Type_Leg)
		{
			return ClothEffectFilter.Pant;
		}
		else if (clothType == ItemCloth_Type.ItemCloth_Type_Suit)
		{
			return ClothEffectFilter.Suit;
		}
		else if (clothType == ItemCloth_Type.ItemCloth_Type_Feet)
		{
			return ClothEffectFilter.Shoes;
		}
		// Any other position falls back to Hair.
		return ClothEffectFilter.Hair;	
	}
	
	private void SetBtnState()
	{
		bool state = false;
		
		if (m_CurSelectItemType != 0)
		{
			state = true;
		}
		
		if (m_BtnLevelUp != null)
		{
			m_BtnLevelUp.isEnabled = state;
		}
		
		if (m_LabelLevelUp != null)
		{
			m_LabelLevelUp.effectStyle = state ? UILabel.Effect.Outline : UILabel.Effect.None;
		}
	}
	
	private void SetGuideState()
	{
		bool stateCloth = false;
		bool stateItem = false;
		
		// Exactly one hint is active: the cloth hint while nothing is chosen, the level-up hint
		// once an item is chosen.
		if (m_CurSelectItemType == 0)
		{
			stateCloth = true;
		}
		
		if (m_CurSelectItemType != 0)
		{
			stateItem = true;
		}
		
		if (m_GuideCloth != null)
		{
			m_GuideCloth.SetActive(stateCloth);
		}
		
		if (m_GuideLevelUp != null)
		{
			m_GuideLevelUp.SetActive(stateItem);
		}
	}
	
	private void RefreshMoneyPos()
	{
		Vector3 pos = Vector3.zero;
		// Centers the sprite and label pair around x = 0. For example, with sprite scale 20 and
		// label width 40, the label goes to x = 10 and the sprite to 10 - 30 = -20.
		float labelWidth = GlobalValue.s_UIFont.CalculatePrintedSize(m_LabelMoney.text, true, m_LabelMoney.symbolStyle).x * m_LabelMoney.transform.localScale.x;
		float spriteWidth = m_SpriteMoneyType.transform.localScale.x;
		pos = m_LabelMoney.transform.localPosition;
		pos.x = 0;
		pos.x += m_SpriteMoneyType.transform.localScale.x * 0.5f;
		m_LabelMoney.transform.localPosition = pos;
		pos = m_SpriteMoneyType.transform.localPosition;
		pos.x = m_LabelMoney.transform.localPosition.x;
		pos.x -= (spriteWidth + labelWidth) * 0.5f;
		m_SpriteMoneyType.transform.localPosition = pos;
	}
	
	private bool InGuide()
    {
        // Guide state 4 is excluded here, so quest reporting and the picker's guide mode stop at
        // the step where ShowNewGuideArrow points at close.
        if (NewGuideData.m_GuideQuestState < 4 && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectLevelUp)
        {
            return true;
        }

        return false;
    }

    private void ShowNewGuideArrow()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectLevelUp)
        {
            if (NewGuideData.m_GuideQuestState < 4)
            {
                // With nothing chosen the arrow points at the cloth slot; with the guide's item
                // chosen it points at the level-up button, and with another item chosen it points
                // back at the cloth slot.
                if (m_CurSelectItemType == 0)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDockCloth, GuideArrow.GuideArrowDir.T2B);
                }
                else
                {
                    uint itemType = GetGuideItemType(1, CommonLogicData.MainPlayer.RoleAttr.IsBoy);
                    // A guide item type of 0 means the parameter was missing or didn't parse, and
                    // then no arrow is attached.
                    if (itemType != 0)
                    {
                        if (itemType == m_CurSelectItemType)
                        {
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDockLevelUp, GuideArrow.GuideArrowDir.T2B);
                        }
                        else
                        {
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDockCloth, GuideArrow.GuideArrowDir.T2B);
                        }
                    }
                }
            }

            // Checked separately from the state-below-4 branch, so at state 4 the arrow moves to
            // the close button.
            if (NewGuideData.m_GuideQuestState == 4)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDockClose, GuideArrow.GuideArrowDir.L2R);
            }
        }
    }

    private void HideNewGuideArrow()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectLevelUp)
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    private uint GetGuideItemType(int index, bool isBoy)
    {
        uint result = 0;
        string questParam = NewGuideData.m_GuideQuestParam2;
        string[] paramList = questParam.Split('|');
        // The parameter lists pairs of boy and girl item types, one pair per index. For example,
        // "11|12|21|22" with index 1 gives 11 for a boy and 12 for a girl. An index out of range
        // or an entry that won't parse gives 0.
        int tmpindex = (index - 1) * 2;
        if (!isBoy)
        {
            tmpindex = tmpindex + 1;
        }
        if (tmpindex < paramList.Length)
        {
            uint.TryParse(paramList[tmpindex], out result);
        }
        return result;
    }
}

/// <summary>
/// Serializable so its widgets can be assigned in the inspector on the object that owns it; it is
/// not a MonoBehaviour and has no lifecycle of its own.
/// </summary>
[System.Serializable]
internal class ClothEffect_LevelUpPickBtn
{
	[SerializeField]
	private UITexture m_SpriteIcon;
	[SerializeField]
	private Texture2D m_IconDefaultTexture;
	[SerializeField]
	private UILabel m_LabelName;
	[SerializeField]
	private GameObject m_Tips;
	[SerializeField]
	private GameObject m_EffectGo;
	[SerializeField]
	private UISprite m_SpriteLevel;
    [SerializeField]
    private UISprite m_SpriteEffectType;
	private CItemBase m_ItemBase = null;
	
	private void LoadIconFinish(string strIcon)
	{
		// A texture missing after loading falls back to the default icon and is logged.
		Texture iconTex = IconLoader.GetTexture(strIcon);
		if (iconTex != null)
		{
			m_SpriteIcon.mainTexture = iconTex;
			m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(iconTex);
		}
		else
		{
			SetToDefaultItem();
			Debug.Log("Atlas: " + strIcon + " not exist");
		}
	}
	
	public void InitIcon(CItemBase itemBase)
	{
		if (null != m_SpriteIcon && itemBase != null)
		{
            // The new icon is requested before the previous item's texture is released below, and
            // LoadIconFinish fills the widget when the load ends.
            IconLoader.LoadTextureAsync(itemBase.ItemInfo.m_strIcon, LoadIconFinish);				
		}
		else
		{
			SetToDefaultItem();
		}
		// Releases the earlier item's request by its icon name and callback, as done in
		// DestroyItem.
		if (m_ItemBase != null)
        {
            IconLoader.ReleaseTexture(m_ItemBase.ItemInfo.m_strIcon, LoadIconFinish);
        }
		
		m_ItemBase = itemBase;
		
		Init(m_ItemBase);
		InitEffectLevel(m_ItemBase);
	}
	
	public void DestroyItem()
    {
        if (m_ItemBase != null)
        {
			SetToDefaultItem();
            IconLoader.ReleaseTexture(m_ItemBase.ItemInfo.m_strIcon, LoadIconFinish);
        }
        m_ItemBase = null;
    }
	
	private void SetToDefaultItem()
	{
		if (m_SpriteIcon != null)
		{
			m_SpriteIcon.mainTexture = m_IconDefaultTexture;
			m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(m_IconDefaultTexture);
		}
	}
	
	private void Init(CItemBase itemBase)
    {
		if (m_Tips != null)
		{
			// The tips object is the empty-slot placeholder: it is shown exactly when there is no
			// item, and the icon is shown otherwise.
			m_Tips.SetActive(itemBase == null);
		}
		
        if (m_SpriteIcon != null)
        {
            m_SpriteIcon.gameObject.SetActive(itemBase != null);
        }

        if (m_LabelName != null)
        {
            string strText = string.Empty;
            if (itemBase != null)
            {
                strText = itemBase.ItemInfo.m_strName;
            }
            m_LabelName.text = strText;
        }
    }
	
	private void InitEffectLevel(CItemBase itemBase)
	{
        if (m_EffectGo != null && m_SpriteLevel != null)
        {
            ushort level = 0;
            string colorSprite = string.Empty;
            bool isShow = false;
            ClothEffectInfo effectInfo = null;
            if (itemBase != null)
            {
                if (itemBase.ItemInfo.IsCloth())
                {
                    CEquipItem equipItem = itemBase as CEquipItem;
                    if (equipItem != null)
                    {
                        effectInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(equipItem.m_EffectId);
                        if (effectInfo != null)
                        {
                            level = effectInfo.m_Level;
                            isShow = true;
                        }
                        // A cloth with a color value above 0 still shows the effect marker when it
                        // has no effect info, and then only the color sprite is shown because the
                        // level is 0.
                        if (itemBase.ItemInfo.m_ClothColor > 0)
                        {
                            isShow = true;
                        }
                        colorSprite = ClothEffectData.GetClothColorSpriteName((ClothEffectSevenColorType)itemBase.ItemInfo.m_ClothColor);
                    }
                }
            }
            if (m_EffectGo != null)
            {
                m_EffectGo.SetActive(isShow);
            }
            if (isShow)
            {
                if (m_SpriteLevel != null)
                {
                    // The level sprite name comes from the level, for example level 3 gives
                    // "fys_3", and its scale is read from the atlas for that sprite.
                    m_SpriteLevel.gameObject.SetActive(level != 0);
                    if (level != 0)
                    {
                        string spriteName = "fys_" + level;
                        m_SpriteLevel.spriteName = spriteName;
                        m_SpriteLevel.transform.localScale = GlobalFunc.SpriteScale(m_SpriteLevel.atlas, spriteName);
                    }
                }
                if (m_SpriteEffectType != null)
                {
                    m_SpriteEffectType.spriteName = colorSprite;
                    m_SpriteEffectType.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectType.atlas, colorSprite);
                }
            }
        }
	}
}
