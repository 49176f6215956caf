using LoveDance.Client.Logic;
using LoveDance.Client.Logic.DanceGroup;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Network.Pet;
using UnityEngine;
using Xunit;

public class PetDanceGroupTests
{
    static GameMsgBase Decode(GameMsgType type, NetWriteBuffer body)
    {
        GameMsgBase msg = GameMsgFactory.CreateMsg((ushort)type);
        msg.doDecode(new NetReadBuffer(body.ToArray()));
        return msg;
    }

    static void PutHallGroup(NetWriteBuffer w, uint id, string name)
    {
        w.PutUInt(id); w.PutPerfixString(name); w.PutUShort(2);
        w.PutPerfixString("leader"); w.PutBool(false); w.PutUShort(0);
        w.PutUShort(5); w.PutUShort(30); w.PutUInt(100); w.PutBool(false);
    }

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
        w.PutUInt(3); w.PutUShort(2);
        PutHallGroup(w, 11, "Stars");
        PutHallGroup(w, 12, "Moons");
        DanceGroupHallData.AddDanceGroupInfoList((GameMsg_S2C_SendDanceGroupInfoList)Decode(GameMsgType.MSG_S2C_SendDanceGroupInfoList, w));

        Assert.Equal(2, DanceGroupHallData.m_RequestIndex);
        Assert.Equal(3u, DanceGroupHallData.m_MaxCount);
        Assert.Equal(1, DanceGroupHallData.GetDanceGroupInfoById(12).m_index);

        w = new NetWriteBuffer();
        PutHallGroup(w, 12, "Moons Renamed");
        GameMsg_S2C_SendSimpleDanceGroupInfo found = (GameMsg_S2C_SendSimpleDanceGroupInfo)Decode(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, w);
        DanceGroupHallData.AddNewInfo(found.m_GroupInfo);
        Assert.Equal(2, DanceGroupHallData.GetDanceGroupList().Count);
        Assert.Equal("Moons Renamed", DanceGroupHallData.GetDanceGroupList()[1].m_strGroupName);
        Assert.Null(DanceGroupHallData.GetDanceGroupInfoById(13));
    }

    // The role's own group: its position comes from its member entry and gives it its rights.
    [Fact]
    public void MyGroupTakesTheRolesPositionFromItsMemberEntry()
    {
        CommonLogicData.MainPlayerID = 7;
        MyDanceGroupData.ClearDanceGroupCache();
        Assert.False(MyDanceGroupData.HasDanceGroup);

        NetWriteBuffer w = new NetWriteBuffer();
        w.PutInt(1);
        w.PutUInt(21); w.PutPerfixString("Stars"); w.PutUShort(3); w.PutUInt(8); w.PutPerfixString("Boss");
        for (int i = 0; i < 3; i++) w.PutUShort(0);
        w.PutUInt(0);
        for (int i = 0; i < 6; i++) w.PutUInt(0);
        w.PutPerfixString("hello"); w.PutPerfixString(""); w.PutUInt(0); w.PutUInt(0); w.PutUInt(0); w.PutInt(0); w.PutUInt(0);
        w.PutUShort(2);
        PutMember(w, 7, "Me", DanceGroupTitle.Vice_Leader);
        PutMember(w, 8, "Boss", DanceGroupTitle.Leader);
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
        MyDanceGroupData.UpdateMemberInfo(demoted);
        Assert.Equal(2, MyDanceGroupData.m_DanceGroupMemberList.Count);
        Assert.False(MyDanceGroupData.HasPower(AuthorityType.Auth_Upgrade));

        MyDanceGroupData.RemoveMemberInfo(8);
        Assert.Equal(string.Empty, MyDanceGroupData.GetMemberNameById(8));
        MyDanceGroupData.RemoveGroupInfo();
        Assert.False(MyDanceGroupData.HasDanceGroup);
    }

    // A pet walks after its owner once the owner is farther than the move distance, and stops
    // within the stop distance.
    [Fact]
    public void PetFollowsItsOwnerAndStopsClose()
    {
        EngineHost.Reset();
        GameObject owner = new GameObject("Owner");
        owner.transform.position = new Vector3(3, 0, 0);
        PetMovementMotor motor = new GameObject("Pet").AddComponent<PetMovementMotor>();
        int arrived = 0;
        motor.SetFollowTarget(owner.transform, 1.0f, 0.5f, delegate { ++arrived; });

        Assert.True(EngineHost.RunUntil(() => arrived == 1, 5f));
        Assert.False(motor.IsMoving);
        Assert.InRange(motor.transform.position.x, 2.4f, 2.6f);

        owner.transform.position = new Vector3(3.3f, 0, 0);
        EngineHost.Run(1f);
        Assert.False(motor.IsMoving);
        Assert.Equal(1, arrived);
    }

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
        w.PutUInt(5); w.PutUShort(3); w.PutPerfixString("Cat"); w.PutPerfixString("Kitty");
        for (int i = 0; i < 4; i++) w.PutByte(1);
        w.PutUShort(1); w.PutUShort(10); w.PutUInt(0); w.PutUInt(10); w.PutUShort(5); w.PutUShort(10);
        w.PutUInt(0); w.PutByte(1); w.PutUInt(20);
        w.PutByte(2); w.PutByte(1);
        w.PutUShort(2); PutSkill(w, 101, false); PutSkill(w, 102, true);
        w.PutUShort(1); PutSkill(w, 201, true);
        PetBaseInfo pet = new PetBaseInfo();
        pet.doDecode(new NetReadBuffer(w.ToArray()));

        Assert.Equal(new ushort[] { 102, 201 }, pet.GetAllLearnedSkillList().ConvertAll(s => s.m_nSkillID).ToArray());
        Assert.Equal("s201", pet.GetSkillInfoByID(201).m_strSkillName);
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
        MyDanceGroupData.ClearDanceGroupCache();
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutByte(0); w.PutUShort(1); w.PutUShort(4); w.PutUShort(0);
        MyDanceGroupData.SerializeDanceGroupTuanhuiLockState(Decode(GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult, w));

        w = new NetWriteBuffer();
        w.PutByte(0); w.PutUShort((ushort)DanceGroupTuanhuiType.BadgeType_Effect); w.PutUShort(9);
        MyDanceGroupData.SerializeDanceGroupTuanhuiUnlock(Decode(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult, w));
        w = new NetWriteBuffer();
        w.PutByte(2); w.PutUShort((ushort)DanceGroupTuanhuiType.BadgeType_Badge); w.PutUShort(6);
        MyDanceGroupData.SerializeDanceGroupTuanhuiUnlock(Decode(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult, w));

        Assert.Equal(new ushort[] { 4 }, MyDanceGroupData.m_UnlockBadgeList);
        Assert.Equal(new ushort[] { 9 }, MyDanceGroupData.m_UnlockEffectList);
    }
}
