/*
 * Writes a role's system setting block by hand and checks what SystemManager reads from it and
 * what leaving the role clears. SysMgr is one shared instance, so each test loads its own buffer
 * first.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SystemSetting;
using Xunit;

// The server opens functions for the role in the "SystemSetting" buffer of the role message; every
// screen asks SystemManager before showing a function.
public class SystemManagerTests
{
    /// <summary>
    /// Fields go in the order LoadSystemSetInfo reads them: a switch count of 2, each switch ID
    /// with its open flag, then the fixed settings. A field out of order shifts every field after
    /// it.
    /// </summary>
    static NetReadBuffer SystemSettingBuffer(bool petOpen)
    {
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutUShort(2);
        w.PutUShort((ushort)FunctionSwitch.Recharge); w.PutBool(true);
        w.PutUShort((ushort)FunctionSwitch.PetSystem); w.PutBool(petOpen);
        w.PutBool(true);            // recharge open
        w.PutBool(false);           // first recharge open
        w.PutByte((byte)PlayerMoveType.Walk);
        w.PutUInt(30001);           // experience card
        w.PutInt(3);                // experience card uses
        // A list of one cloth type, which IsExperienceClothType finds below.
        w.PutByte(1); w.PutByte((byte)ItemCloth_Type.ItemCloth_Type_Wing);
        w.PutUInt(0);               // encounter photo card
        w.PutPerfixString("guide_music");
        w.PutByte(1); w.PutInt(100); w.PutByte(2);
        w.PutUInt(500);             // intimacy to marry
        w.PutUShort(10);            // level for live rooms
        w.PutUInt(0);
        w.PutUInt(100);
        w.PutUInt(5);
        w.PutFloat(30f);
        w.PutPerfixString("share");
        return new NetReadBuffer(w.ToArray());
    }

    [Fact]
    public void FunctionsAreOpenOnlyWhereTheServerSaysSo()
    {
        SystemManager.SysMgr.LoadSystemSetInfo(SystemSettingBuffer(false));

        Assert.True(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge));
        Assert.False(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem));
        // Vehicle is not in the buffer, so a switch missing from the list reads closed.
        Assert.False(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Vehicle));
        Assert.True(SystemManager.SysMgr.IsExperienceClothType((byte)ItemCloth_Type.ItemCloth_Type_Wing));
        Assert.Equal(10, SystemManager.SysMgr.m_RequiredLevelToLive);
        Assert.Equal("share", SystemManager.SysMgr.m_strSocialShareText);
    }

    [Fact]
    public void LeavingTheRoleClosesEveryFunction()
    {
        SystemManager.SysMgr.LoadSystemSetInfo(SystemSettingBuffer(true));
        Assert.True(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem));

        // After DestroySysData every switch reads closed, even one the buffer opened, and the
        // heart beat effect list is empty.
        SystemManager.SysMgr.DestroySysData();

        Assert.False(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem));
        Assert.False(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge));
        Assert.Empty(SystemManager.SysMgr.m_HeartBeatEffectInfo);
    }
}
