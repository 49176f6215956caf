/*
 * Tests the dance group, pet, badge, ceremony and challenge reward code by feeding it hand-built
 * server packets. Each test writes a message body into a NetWriteBuffer field by field, in the
 * order the decoder reads them. GameMsgFactory then creates and decodes the message for its type,
 * and the result goes to the static data class or window under test. The Put helpers each write
 * one record, so their field order must match the decoder or every later field shifts. Static
 * caches are cleared or the engine is reset first, because the data classes keep state between
 * tests. The ceremony and challenge tests also load real window prefabs from the UI folder and
 * call their handlers by name through SendMessage.
 */
using System.Collections;
using System.IO;
using System.Text;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.DanceGroup;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Network.DanceGroupCeremony;
using LoveDance.Client.Network.DanceGroupChallenge;
using LoveDance.Client.Logic.DanceGroupChallenge;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Pet;
using UnityEngine;
using Xunit;

public class PetDanceGroupTests
{
    /// <summary>
    /// Creates the message object registered for the type id and fills it by decoding the written
    /// bytes.
    /// </summary>
    static GameMsgBase Decode(GameMsgType type, NetWriteBuffer body)
    {
        GameMsgBase msg = GameMsgFactory.CreateMsg((ushort)type);
        msg.doDecode(new NetReadBuffer(body.ToArray()));
        return msg;
    }

    /// <summary>
    /// Writes one hall group record: id and name, then fixed values. Every call must write the same
    /// count and order of fields, since records follow one another with no length between them.
    /// </summary>
    static void PutHallGroup(NetWriteBuffer w, uint id, string name)
    {
        w.PutUInt(id); w.PutPerfixString(name); w.PutUShort(2);
        w.PutPerfixString("leader"); w.PutBool(false); w.PutUShort(0);
        w.PutUShort(5); w.PutUShort(30); w.PutUInt(100); w.PutBool(false);
    }

    /// <summary>
    /// Writes one member record; the title byte is the position that MyDanceGroupData reads for the
    /// member with the role's id.
    /// </summary>
    static void PutMember(NetWriteBuffer w, uint id, string name, DanceGroupTitle title)
    {
        w.PutUInt(id); w.PutPerfixString(name); w.PutByte((byte)title); w.PutByte(0);
        w.PutUInt(10); w.PutBool(true); w.PutUShort(3);
    }

    // The hall asks the groups page by page; a group the server sends again keeps its place.
    [Fact]
    public void HallPagesAreCachedAndARepeatedGroupKeepsItsPlace()
    {
        DanceGroupHallData.ClearDanceGroupHallCache();
        NetWriteBuffer w = new NetWriteBuffer();
        // List header: a uint total of 3, read back as m_MaxCount, and a ushort count of the 2
        // records that follow.
        w.PutUInt(3); w.PutUShort(2);
        PutHallGroup(w, 11, "Stars");
        PutHallGroup(w, 12, "Moons");
        DanceGroupHallData.AddDanceGroupInfoList((GameMsg_S2C_SendDanceGroupInfoList)Decode(GameMsgType.MSG_S2C_SendDanceGroupInfoList, w));

        // m_RequestIndex matches the two groups received so far, and group 12, which arrived
        // second, gets index 1, so indexes count from zero in arrival order.
        Assert.Equal(2, DanceGroupHallData.m_RequestIndex);
        Assert.Equal(3u, DanceGroupHallData.m_MaxCount);
        Assert.Equal(1, DanceGroupHallData.GetDanceGroupInfoById(12).m_index);

        w = new NetWriteBuffer();
        PutHallGroup(w, 12, "Moons Renamed");
        // The simple info message decodes the same record layout, so PutHallGroup serves both
        // messages.
        GameMsg_S2C_SendSimpleDanceGroupInfo found = (GameMsg_S2C_SendSimpleDanceGroupInfo)Decode(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, w);
        DanceGroupHallData.AddNewInfo(found.m_GroupInfo);
        // Adding id 12 again updates its entry in place: the list still holds two groups, and the
        // renamed one stays second.
        Assert.Equal(2, DanceGroupHallData.GetDanceGroupList().Count);
        Assert.Equal("Moons Renamed", DanceGroupHallData.GetDanceGroupList()[1].m_strGroupName);
        Assert.Null(DanceGroupHallData.GetDanceGroupInfoById(13));
    }

    // The role's own group: its position comes from its member entry and gives it its rights.
    [Fact]
    public void MyGroupTakesTheRolesPositionFromItsMemberEntry()
    {
        // MainPlayerID is set before the group arrives, because the role's own position is taken
        // from the member entry with this id.
        CommonLogicData.MainPlayerID = 7;
        MyDanceGroupData.ClearDanceGroupCache();
        Assert.False(MyDanceGroupData.HasDanceGroup);

        NetWriteBuffer w = new NetWriteBuffer();
        // The body opens with an int 1, read back as LoadOverMyDanceInfo, and then the group
        // record; the runs of zeros fill fields this test does not check.
        w.PutInt(1);
        w.PutUInt(21); w.PutPerfixString("Stars"); w.PutUShort(3); w.PutUInt(8); w.PutPerfixString("Boss");
        for (int i = 0; i < 3; i++) w.PutUShort(0);
        w.PutUInt(0);
        for (int i = 0; i < 6; i++) w.PutUInt(0);
        w.PutPerfixString("hello"); w.PutPerfixString(""); w.PutUInt(0); w.PutUInt(0); w.PutUInt(0); w.PutInt(0); w.PutUInt(0);
        // Two members follow. The role, 7, is Vice_Leader, which is enough for Auth_Upgrade, and 8
        // is the leader.
        w.PutUShort(2);
        PutMember(w, 7, "Me", DanceGroupTitle.Vice_Leader);
        PutMember(w, 8, "Boss", DanceGroupTitle.Leader);
        // One pending applicant, role 9, which must end up as a key of m_ApplyMemberMap.
        w.PutUShort(1); w.PutUInt(9);
        MyDanceGroupData.SerializeMyDanceGroup((GameMsg_S2C_DanceGroupInfo)Decode(GameMsgType.MSG_S2C_DanceGroupInfo, w));

        Assert.True(MyDanceGroupData.HasDanceGroup);
        Assert.Equal(1, MyDanceGroupData.LoadOverMyDanceInfo);
        Assert.Equal((uint)DanceGroupTitle.Vice_Leader, MyDanceGroupData.m_MyPosition);
        Assert.True(MyDanceGroupData.HasPower(AuthorityType.Auth_Upgrade));
        Assert.Equal((ushort)3, MyDanceGroupData.GetLeaderShowVIPLevel());
        Assert.True(MyDanceGroupData.m_ApplyMemberMap.ContainsKey(9));

        DanceGroupMember demoted = new DanceGroupMember();
        demoted.m_nRoleId = 7; demoted.m_strRoleName = "Me"; demoted.m_nTitle = (uint)DanceGroupTitle.Member;
        // Updating an existing member replaces its entry, so the count stays 2. Because it is the
        // role's own entry, m_MyPosition drops to Member and Auth_Upgrade is lost.
        MyDanceGroupData.UpdateMemberInfo(demoted);
        Assert.Equal(2, MyDanceGroupData.m_DanceGroupMemberList.Count);
        Assert.False(MyDanceGroupData.HasPower(AuthorityType.Auth_Upgrade));

        MyDanceGroupData.RemoveMemberInfo(8);
        // Once a member is removed, asking for its name gives an empty string, not null.
        Assert.Equal(string.Empty, MyDanceGroupData.GetMemberNameById(8));
        MyDanceGroupData.RemoveGroupInfo();
        Assert.False(MyDanceGroupData.HasDanceGroup);
    }

    // A pet walks after its owner once the owner is farther than the move distance, and stops
    // within the stop distance.
    [Fact]
    public void PetFollowsItsOwnerAndStopsClose()
    {
        // A fresh scene; the new pet object starts at the origin, 3 units from its owner.
        EngineHost.Reset();
        GameObject owner = new GameObject("Owner");
        owner.transform.position = new Vector3(3, 0, 0);
        PetMovementMotor motor = new GameObject("Pet").AddComponent<PetMovementMotor>();
        int arrived = 0;
        // Traced: the pet walks until it is 0.5 from the owner and halts near x 2.5, which fires
        // the callback once. Moving the owner to 3.3 leaves a gap of 0.8, which is under 1.0, so
        // the pet stays put and arrived remains 1.
        motor.SetFollowTarget(owner.transform, 1.0f, 0.5f, delegate { ++arrived; });

        Assert.True(EngineHost.RunUntil(() => arrived == 1, 5f));
        Assert.False(motor.IsMoving);
        Assert.InRange(motor.transform.position.x, 2.4f, 2.6f);

        owner.transform.position = new Vector3(3.3f, 0, 0);
        EngineHost.Run(1f);
        Assert.False(motor.IsMoving);
        Assert.Equal(1, arrived);
    }

    /// <summary>
    /// Writes one skill record: the id, whether the skill is active, fixed values, and six strings
    /// all set to "s" plus the id, so a name can be matched back to its skill.
    /// </summary>
    static void PutSkill(NetWriteBuffer w, ushort id, bool active)
    {
        w.PutUShort(id); w.PutBool(active); w.PutUShort(1); w.PutUShort(5); w.PutByte(1); w.PutUInt(100);
        for (int i = 0; i < 6; i++) w.PutPerfixString("s" + id);
    }

    // A pet's learned skills are its active ones, dance skills first; the reset screen lists them.
    [Fact]
    public void LearnedSkillsAreTheActiveOnesDanceFirst()
    {
        NetWriteBuffer w = new NetWriteBuffer();
        // Only the skill lists are checked; the pet fields before them just have to follow the
        // decoder's layout.
        w.PutUInt(5); w.PutUShort(3); w.PutPerfixString("Cat"); w.PutPerfixString("Kitty");
        for (int i = 0; i < 4; i++) w.PutByte(1);
        w.PutUShort(1); w.PutUShort(10); w.PutUInt(0); w.PutUInt(10); w.PutUShort(5); w.PutUShort(10);
        w.PutUInt(0); w.PutByte(1); w.PutUInt(20);
        w.PutByte(2); w.PutByte(1);
        // Two skill lists, each led by a ushort count: the first holds 101 (inactive) and 102
        // (active), the second holds 201 (active). The expected result, 102 then 201, drops the
        // inactive skill and keeps the first list ahead of the second.
        w.PutUShort(2); PutSkill(w, 101, false); PutSkill(w, 102, true);
        w.PutUShort(1); PutSkill(w, 201, true);
        PetBaseInfo pet = new PetBaseInfo();
        pet.doDecode(new NetReadBuffer(w.ToArray()));

        Assert.Equal(new ushort[] { 102, 201 }, pet.GetAllLearnedSkillList().ConvertAll(s => s.m_nSkillID).ToArray());
        Assert.Equal("s201", pet.GetSkillInfoByID(201).m_strSkillName);
        // An id found in neither list gives null.
        Assert.Null(pet.GetSkillInfoByID(300));
    }
}

public class PetLibraryAndBadgeTests
{
    static GameMsgBase Decode(GameMsgType type, NetWriteBuffer body)
    {
        GameMsgBase msg = GameMsgFactory.CreateMsg((ushort)type);
        msg.doDecode(new NetReadBuffer(body.ToArray()));
        return msg;
    }

    // The badge list answer gives the unlocked badges and effects; an unlock adds to its kind only when it succeeded.
    [Fact]
    public void UnlockedEffectsFollowTheUnlockAnswers()
    {
        // Clearing the group cache also empties both unlock lists, so nothing from an earlier test
        // is left in them.
        MyDanceGroupData.ClearDanceGroupCache();
        NetWriteBuffer w = new NetWriteBuffer();
        // Read as result 0, one unlocked badge, 4, and no effects, which is what the two lists
        // hold at the end.
        w.PutByte(0); w.PutUShort(1); w.PutUShort(4); w.PutUShort(0);
        MyDanceGroupData.SerializeDanceGroupTuanhuiLockState(Decode(GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult, w));

        w = new NetWriteBuffer();
        // A successful unlock, result 0, of effect 9 is added to m_UnlockEffectList.
        w.PutByte(0); w.PutUShort((ushort)DanceGroupTuanhuiType.BadgeType_Effect); w.PutUShort(9);
        MyDanceGroupData.SerializeDanceGroupTuanhuiUnlock(Decode(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult, w));
        w = new NetWriteBuffer();
        // A nonzero result must not add badge 6, so m_UnlockBadgeList keeps only 4.
        w.PutByte(2); w.PutUShort((ushort)DanceGroupTuanhuiType.BadgeType_Badge); w.PutUShort(6);
        MyDanceGroupData.SerializeDanceGroupTuanhuiUnlock(Decode(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult, w));

        Assert.Equal(new ushort[] { 4 }, MyDanceGroupData.m_UnlockBadgeList);
        Assert.Equal(new ushort[] { 9 }, MyDanceGroupData.m_UnlockEffectList);
    }
}

public class DanceGroupCeremonyTests
{
    /// <summary>
    /// Writes one ceremony guest: id and name, fixed values, then its ECeremonyPlayerType and
    /// rookie index, which place it in a rookie slot or none; the trailing zeros keep the next
    /// record aligned.
    /// </summary>
    static void PutGuest(NetWriteBuffer w, uint id, string name, ECeremonyPlayerType type, int rookieIndex)
    {
        w.PutUInt(id); w.PutPerfixString(name); w.PutByte(1); w.PutByte(0); w.PutBool(false); w.PutUShort(0);
        w.PutByte((byte)type); w.PutInt(rookieIndex); w.PutByte(0);
        for (int i = 0; i < 4; i++) w.PutFloat(0);
        w.PutByte(0); w.PutUInt(0); w.PutUInt(0); w.PutInt(0);
        // an item packet with no items nor suits, a gene packet with no genes, no pet
        w.PutUShort(4); w.PutUShort(0); w.PutUShort(0); w.PutUShort(2); w.PutUShort(0); w.PutBool(false);
    }

    static T Decode<T>(GameMsgType type, NetWriteBuffer body) where T : GameMsgBase
    {
        GameMsgBase msg = GameMsgFactory.CreateMsg((ushort)type);
        msg.doDecode(new NetReadBuffer(body.ToArray()));
        return (T)msg;
    }

    /// <summary>
    /// The UIExtra instance made by the latest EnterRoom; TipsText reads the tip label inside it.
    /// </summary>
    static GameObject s_Extra;

    static string TipsText()
    {
        return s_Extra.transform.Find("TipsBox/Box/Tips").GetComponent<UILabel>().text;
    }

    // The room the role (7, who applied) enters, with rookies in slots 1 and up and one more guest (9).
    static DanceGroup_CeremonyRoomWnd EnterRoom(int rookies)
    {
        EngineHost.Reset();
        // UIExtra carries the TipsBox in which the window's tips appear, so it is instantiated
        // before the room is entered.
        s_Extra = (GameObject)Object.Instantiate(Resources.Load("UI/UIExtra", typeof(GameObject)));
        CommonLogicData.MainPlayerID = 7;
        DanceGroupCeremonyData.DestroyRoom();
        NetWriteBuffer w = new NetWriteBuffer();
        // Room header: two bytes, a float 60, and then the guest count, which is the number of
        // rookies plus 2 for the role and guest 9.
        w.PutByte(0); w.PutByte(0); w.PutFloat(60); w.PutUShort((ushort)(rookies + 2));
        PutGuest(w, 7, "Me", ECeremonyPlayerType.Applicant, 0);
        for (int i = 1; i <= rookies; i++)
        {
            PutGuest(w, (uint)(100 + i), "Rookie" + i, ECeremonyPlayerType.Rookie, i);
        }
        PutGuest(w, 9, "Nine", ECeremonyPlayerType.Null, 0);
        // SerializeCeremonyRoom fills the static room data that the window reads once it is
        // created.
        DanceGroupCeremonyData.SerializeCeremonyRoom(Decode<GameMsg_S2C_EnterCeremonyRes>(GameMsgType.MSG_S2C_EnterCeremonyRes, w).m_CeremonyRoomInfo);

        // made from its view as UIMgr makes it; not shown through UIMgr, as its OnShowWnd docks the photo
        // button, which no view holds yet
        string dir = Application.dataPath + "/UI/";
        UIWndLoader.InitUIWndLoader(dir, "file://" + dir, dir, "file://" + dir, "UI/");
        IEnumerator load = UIWndLoader.LoadUIWnd("UI_DanceGroupCeremonyRoom");
        // The loader is a coroutine; an engine step after each MoveNext lets loading that waits on
        // frames move forward.
        while (load.MoveNext())
        {
            EngineHost.Step();
        }
        GameObject wnd = (GameObject)Object.Instantiate(UIWndLoader.GetUIWnd("UI_DanceGroupCeremonyRoom"));
        // The loaded prefab is released once its instance exists, and one more Step gives the new
        // window a frame before it is used.
        UIWndLoader.ReleaseUIWnd("UI_DanceGroupCeremonyRoom");
        EngineHost.Step();
        return wnd.GetComponent<DanceGroup_CeremonyRoomWnd>();
    }

    // A guest picked in the list is made a rookie: the slot panel names it and offers the lowest free
    // slot; it stays open on a refusal and closes once the server agrees.
    [Fact]
    public void AGuestPickedFromTheListIsOfferedTheLowestFreeRookieSlot()
    {
        DanceGroup_CeremonyRoomWnd wnd = EnterRoom(1);
        // Opens the guest list, whose items are DanceGroup_CeremonyGuestItem components picked out
        // here by PlayerID.
        wnd.SendMessage("OnClickGuestBtn");
        Transform guest = System.Array.Find(wnd.GetComponentsInChildren<DanceGroup_CeremonyGuestItem>(), g => g.PlayerID == 9).transform;
        Assert.True(UICamera.Click(guest.gameObject));
        Transform options = wnd.transform.Find("Options");
        // Guest 9 holds no rookie slot, so only the set button is offered.
        Assert.True(options.Find("m_BtnSetRookie").gameObject.activeSelf);
        Assert.False(options.Find("m_BtnCancelRookie").gameObject.activeSelf);
        options.SendMessage("OnClickSetRookie");

        Transform panel = wnd.transform.Find("SetRookie");
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal("Nine", panel.Find("m_LabelName").GetComponent<UILabel>().text);
        // Traced: the one rookie sits in slot 1, so the lowest free slot is 2 and Slot1 is
        // disabled.
        Assert.Equal("2", panel.Find("m_LabelIndex").GetComponent<UILabel>().text);
        Assert.False(panel.Find("Slot1").GetComponent<UIImageButton>().isEnabled);
        panel.SendMessage("OnClickConfirm");

        NetWriteBuffer w = new NetWriteBuffer();
        // A nonzero result byte: the panel stays open and the tip under the key
        // Ceremony_SetRookieRes_3 is shown.
        w.PutByte(3);
        wnd.SendMessage("OnSetCeremonyRookieRes", Decode<GameMsg_S2C_SetCeremonyRookieRes>(GameMsgType.MSG_S2C_SetCeremonyRookieRes, w));
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal(SystemTips.GetTipsContent("Ceremony_SetRookieRes_3"), TipsText());
        w = new NetWriteBuffer();
        // Result 0 closes the panel.
        w.PutByte(0);
        wnd.SendMessage("OnSetCeremonyRookieRes", Decode<GameMsg_S2C_SetCeremonyRookieRes>(GameMsgType.MSG_S2C_SetCeremonyRookieRes, w));
        Assert.False(panel.gameObject.activeSelf);
    }

    // All eight slots held: the guest is not offered one, the role is told instead.
    [Fact]
    public void WithEightRookiesNoSlotIsOffered()
    {
        DanceGroup_CeremonyRoomWnd wnd = EnterRoom(8);
        // RequestSetPlayerRookie is called directly here, skipping the list clicks of the test
        // above.
        wnd.RequestSetPlayerRookie(9, "Nine");
        Assert.False(wnd.transform.Find("SetRookie").gameObject.activeSelf);
        Assert.Equal(SystemTips.GetTipsContent("Ceremony_MaxRookie"), TipsText());
    }

    // A rookie writes its introduction: the letter opens with what it last wrote, closes once saved.
    [Fact]
    public void ARookiesIntroductionIsKeptAndTheLetterClosesOnceSaved()
    {
        DanceGroup_CeremonyRoomWnd wnd = EnterRoom(1);
        // The stored text is what fills the letter's input when it opens.
        DanceGroupCeremonyData.m_strMyIntruduction = "Hi";
        wnd.SendMessage("OnClickIntruduceBtn");
        Transform letter = wnd.transform.Find("Intruduction");
        UIInput input = letter.GetComponentInChildren<UIInput>();
        Assert.Equal("Hi", input.text);
        input.text = "I dance waltz";
        // Saving writes the input into m_strMyIntruduction at once, before any answer; only the
        // answer with result 0 closes the letter.
        letter.SendMessage("OnClickSave");
        Assert.Equal("I dance waltz", DanceGroupCeremonyData.m_strMyIntruduction);

        NetWriteBuffer w = new NetWriteBuffer();
        w.PutByte(0);
        wnd.SendMessage("OnSaveIntruductionRes", Decode<GameMsg_S2C_SaveCeremonyIntruductionRes>(GameMsgType.MSG_S2C_SaveCeremonyIntruductionRes, w));
        Assert.False(letter.gameObject.activeSelf);
    }
}

public class DanceGroupChallengeRewardTests
{
    static T Decode<T>(GameMsgType type, NetWriteBuffer body) where T : GameMsgBase
    {
        GameMsgBase msg = GameMsgFactory.CreateMsg((ushort)type);
        msg.doDecode(new NetReadBuffer(body.ToArray()));
        return (T)msg;
    }

    /// <summary>
    /// Builds a reward answer from a result byte and the storey number.
    /// </summary>
    static GameMsg_S2C_GetChallengeRewardRes Taken(byte error, int storey)
    {
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutByte(error); w.PutInt(storey);
        return Decode<GameMsg_S2C_GetChallengeRewardRes>(GameMsgType.MSG_S2C_GetChallengeRewardRes, w);
    }

    /// <summary>
    /// Returns the storey label of each active reward row in hierarchy order; inactive rows are
    /// left out, so the result holds only the rows on screen.
    /// </summary>
    static string[] Rows(GameObject panel)
    {
        return System.Array.ConvertAll(System.Array.FindAll(panel.GetComponentsInChildren<DanceGroup_ChallengeGetRewardItem>(), i => i.gameObject.activeSelf),
            i => i.transform.Find("m_LabelStorey").GetComponent<UILabel>().text);
    }

    // The panel lists a row per cleared stage whose rewards wait; a stage taken leaves the list, a refused
    // one stays; with none left the take-all button is off.
    [Fact]
    public void TakenStagesLeaveTheRewardList()
    {
        EngineHost.Reset();
        // Loads a one-row tips table so that Challenge_Storey turns a storey number into its
        // label; for example, storey 2 reads "Stage 2".
        SystemTipsMgr.ParseSysTip(new MemoryStream(Encoding.UTF8.GetBytes("Key\tContent\nChallenge_Storey\tStage {1}\n")));
        string dir = Application.dataPath + "/UI/";
        UIWndLoader.InitUIWndLoader(dir, "file://" + dir, dir, "file://" + dir, "UI/");
        IEnumerator load = UIWndLoader.LoadUIWnd("DanceGroup_ChallengeGetReward");
        while (load.MoveNext())
        {
            EngineHost.Step();
        }
        GameObject panel = (GameObject)Object.Instantiate(UIWndLoader.GetUIWnd("DanceGroup_ChallengeGetReward"));
        UIWndLoader.ReleaseUIWnd("DanceGroup_ChallengeGetReward");
        EngineHost.Step();

        NetWriteBuffer w = new NetWriteBuffer();
        // Two waiting storeys, 2 and 5, each followed by a ushort 0.
        w.PutUShort(2);
        w.PutInt(2); w.PutUShort(0);
        w.PutInt(5); w.PutUShort(0);
        GameMsg_S2C_RequestChallengeRewardListRes list = Decode<GameMsg_S2C_RequestChallengeRewardListRes>(GameMsgType.MSG_S2C_RequestChallengeRewardListRes, w);
        // The static data and the panel both get the list, data first; every later answer keeps
        // that same order.
        DanceGroupChallengeData.SerializeRewardStorey(list.m_ListRewardStorey);
        panel.SendMessage("OnRewardListRes", list);
        Assert.Equal(new[] { "Stage 2", "Stage 5" }, Rows(panel));

        // Each taken storey is removed from DanceGroupChallengeData before OnGetRewardRes reaches
        // the panel.
        DanceGroupChallengeData.RemoveRewardStorey(2);
        panel.SendMessage("OnGetRewardRes", Taken(0, 2));
        Assert.Equal(new[] { "Stage 5" }, Rows(panel));

        DanceGroupChallengeData.RemoveRewardStorey(5);
        panel.SendMessage("OnGetRewardRes", Taken(0, 5));
        Assert.Empty(Rows(panel));
        // With no rows left, the take-all button is disabled.
        Assert.False(panel.transform.Find("List/m_BtnGetAllReward").GetComponent<UIImageButton>().isEnabled);
    }
}
