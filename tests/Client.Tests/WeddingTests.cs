/*
 * Holds unit tests for the couple data, time eggs, screen capture, photo files, the check box
 * group and scene devices, each building its input by hand. Packets are written with
 * NetWriteBuffer in the reader's order and read back through NetReadBuffer. Coroutines are drained
 * one engine step per yield, and tests that make scene objects reset the engine first.
 */
using System.Collections;
using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Capture;
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Network;
using LoveDance.Client.Network.TimeEgg;
using UnityEngine;
using Xunit;

public class WeddingTests
{
    /// <summary>
    /// Writes the couple block of a role packet: a flag, then, only when it is set, the pair ID 7,
    /// the partner's name and the other couple fields in read order. Without a couple the block is
    /// only the flag.
    /// </summary>
    static NetReadBuffer CouplePacket(bool hasCouple)
    {
        NetWriteBuffer data = new NetWriteBuffer();
        data.PutBool(hasCouple);
        if (hasCouple)
        {
            data.PutUInt(7);
            data.PutUInt(1001);
            data.PutPerfixString("Bob");
            data.PutUInt(0);
            data.PutUInt(100);
            data.PutBool(false);
            data.PutUInt(0);
            data.PutInt(5);
            data.PutPerfixString("Sweethearts");
        }
        return new NetReadBuffer(data.ToArray());
    }

    [Fact]
    public void RolePacketMakesTheCoupleThatMarriesAndSeparates()
    {
        CoupleData.SerializeCoupleData(CouplePacket(true));
        Assert.True(CoupleData.m_HasCouple);
        Assert.Equal(7u, CoupleData.m_pairId);
        Assert.Equal("Bob", CoupleData.m_MyCoupleInfo.m_CoupleName);
        Assert.False(CoupleData.m_MyCoupleInfo.m_HasMarried);

        // BeMarried sets the married flag and the date 200, and UpdateCoupleTitle sets intimacy to
        // 9.
        CoupleData.BeMarried(200);
        CoupleData.UpdateCoupleTitle("Lovers", 9);
        Assert.True(CoupleData.m_MyCoupleInfo.m_HasMarried);
        Assert.Equal(200u, CoupleData.m_MyCoupleInfo.m_WeddingDate);
        Assert.Equal(9, CoupleData.m_MyCoupleInfo.m_Intimacy);

        // Separating clears the flag and sets the couple info to null.
        CoupleData.BeSeparate();
        Assert.False(CoupleData.m_HasCouple);
        Assert.Null(CoupleData.m_MyCoupleInfo);
    }

    [Fact]
    public void RolePacketWithoutPartnerDropsTheOldCouple()
    {
        CoupleData.BeCouple(new CoupleInfo() { m_CoupleRoleId = 5 }, 3);
        // A couple set by BeCouple is dropped when a later packet has no couple, and the pair ID
        // returns to 0.
        CoupleData.SerializeCoupleData(CouplePacket(false));
        Assert.False(CoupleData.m_HasCouple);
        Assert.Equal(0u, CoupleData.m_pairId);
    }

    [Fact]
    public void SyncedEggsAreFoundBySceneAndCountDownUntilTheyOpen()
    {
        NetWriteBuffer data = new NetWriteBuffer();
        // A count of 2, then for each egg: an ID of 10 plus its scene, the scene, a role ID, the
        // partner's name, and a remaining time of 2 that the countdown below starts from.
        data.PutUShort(2);
        foreach (byte scene in new byte[] { 1, 3 })
        {
            data.PutUInt(10u + scene);
            data.PutByte(scene);
            data.PutUInt(2002);
            data.PutPerfixString("Ann");
            data.PutUInt(2);
        }
        GameMsg_S2C_SyncRoleTimeEggInfo msg = new GameMsg_S2C_SyncRoleTimeEggInfo();
        msg.doDecode(new NetReadBuffer(data.ToArray()));
        TimeEggData.Serialize(msg);

        // Serialize stores the decoded eggs by scene: scene 3 gives the egg with ID 13, and scene
        // 2 has no egg, so its lookup gives null.
        TimeEggInfo egg = TimeEggData.GetTimeEggByID(3);
        Assert.Equal(13u, egg.m_EggID);
        Assert.Equal("Ann", egg.m_CoupleRoleName);
        Assert.Null(TimeEggData.GetTimeEggByID(2));

        System.Collections.Generic.List<float> told = new System.Collections.Generic.List<float>();
        egg.OnFinish += told.Add;
        TimeEggData.Update(0.25f);
        TimeEggData.Update(0.25f);
        // As asserted: 2 minus 0.25 reports 1.75, and the next 0.25 reaches 1.5 with no report. A
        // step of 1 then reports 0.5, the next reports 0, and later updates report nothing.
        Assert.Equal(new float[] { 1.75f }, told.ToArray());
        TimeEggData.Update(1f);
        TimeEggData.Update(1f);
        Assert.Equal(new float[] { 1.75f, 0.5f, 0f }, told.ToArray());
        TimeEggData.Update(1f);
        Assert.Equal(3, told.Count);
        TimeEggData.DestroyData();
    }

    [Fact]
    public void CaptureTakesTheScreenAtTheEndOfTheFrame()
    {
        EngineHost.Reset();
        MainCoroutine.InitMainCoroutine();
        CaptureDataBase started = null;
        CaptureDataBase ended = null;
        CaptureData.CaptureImage(delegate (CaptureDataBase d) { started = d; }, delegate (CaptureDataBase d) { ended = d; }, UIFlag.UI_World);
        // The start callback runs at once, before any texture exists.
        Assert.NotNull(started);
        Assert.Null(started.m_Texture);

        // One step ends the frame: the same object reaches the end callback with a texture as wide
        // as the screen, a .png name and the UI to show next.
        EngineHost.Step();
        Assert.Same(started, ended);
        Assert.Equal(Screen.width, ended.m_Texture.width);
        Assert.EndsWith(".png", ended.m_FileName);
        Assert.Equal(UIFlag.UI_World, ended.m_NextShowUI);

        // ReleaseImage drops the texture and empties the file name.
        ended.ReleaseImage();
        Assert.Null(ended.m_Texture);
        Assert.Equal(string.Empty, ended.m_FileName);
    }

    [Fact]
    public void LocalPhotoIsCachedWhileItHasHolders()
    {
        EngineHost.Reset();
        // A new folder per run keeps these files apart from other tests' photos.
        string dir = Path.Combine(Path.GetTempPath(), "weddings_photos_" + System.Guid.NewGuid().ToString("N")) + "/";
        Directory.CreateDirectory(dir);
        // A photo file is named by role ID and photo type, 1 for Big as both photo tests show,
        // with .lwp; a small PNG is enough.
        File.WriteAllBytes(dir + "1234_1.lwp", new Texture2D(4, 4, TextureFormat.RGB24, false).EncodeToPNG());
        PhotoLoader.InitPhotoLoader(dir, "file://" + dir);
        Assert.True(PhotoLoader.JudgeHasTextureLocal(1234, PhotoType.Big));

        // Each load adds a holder to the one cached texture, so two loads give 2. Each release
        // takes one away, and the entry goes only with the last.
        Drain(PhotoLoader.LoadTextureLocal(1234, PhotoType.Big));
        Drain(PhotoLoader.LoadTextureLocal(1234, PhotoType.Big));
        PhotoInfo info = PhotoLoader.GetLocalTexture(1234, PhotoType.Big);
        Assert.Equal(2, info.m_AssetRefer);
        Assert.Equal(4, info.m_Texture.width);

        PhotoLoader.ReleaseLocalTexture(1234, PhotoType.Big);
        Assert.NotNull(PhotoLoader.GetLocalTexture(1234, PhotoType.Big));
        PhotoLoader.ReleaseLocalTexture(1234, PhotoType.Big);
        Assert.Null(PhotoLoader.GetLocalTexture(1234, PhotoType.Big));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void PhotoGoesUpToThePhotoServerAndComesBackDown()
    {
        EngineHost.Reset();
        int port = LoopbackServer.FreePort();
        // A photo server runs on a free loopback port, and upload and download use the same host,
        // port and argument 1.
        new GameServer.PhotoServer(port).Start();
        string dir = Path.Combine(Path.GetTempPath(), "weddings_photos_" + System.Guid.NewGuid().ToString("N")) + "/";
        PhotoLoader.InitPhotoLoader(dir, "file://" + dir);
        byte[] photo = new Texture2D(8, 6, TextureFormat.RGB24, false).EncodeToPNG();

        PhotoLoader up = new PhotoLoader();
        // The bytes go up with their MD5 string, and progress ends at 100.
        Drain(up.UplaodPhoto(77, PhotoType.Big, XQMD5.GetByteMd5String(photo), photo, "127.0.0.1", port, "1"));
        Assert.Equal(100f, up.m_Progress);

        PhotoLoader down = new PhotoLoader();
        // With an empty hash the download writes the server's photo to the local file, byte for
        // byte as uploaded.
        Drain(down.DownloadPhoto(77, PhotoType.Big, string.Empty, "127.0.0.1", port, "1"));
        Assert.Equal(100f, down.m_Progress);
        Assert.Equal(photo, File.ReadAllBytes(dir + "77_1.lwp"));

        // a role without a photo on the server: the stale local one is deleted
        File.WriteAllBytes(dir + "78_1.lwp", photo);
        Drain(down.DownloadPhoto(78, PhotoType.Big, string.Empty, "127.0.0.1", port, "1"));
        Assert.False(PhotoLoader.JudgeHasTextureLocal(78, PhotoType.Big));
        Directory.Delete(dir, true);
    }

    static void Drain(IEnumerator itor)
    {
        while (itor.MoveNext())
        {
            EngineHost.Step();
        }
    }

    /// <summary>
    /// Counts the events the check box group sends to its receiver: one invite per accepted check
    /// and one cancel per uncheck through isChecked.
    /// </summary>
    public class InviteReceiver : MonoBehaviour
    {
        public int m_Invited;
        public int m_Cancelled;

        void OnCheckInvite(GameObject go)
        {
            m_Invited++;
        }

        void OnCheckCancel(GameObject go)
        {
            m_Cancelled++;
        }
    }

    [Fact]
    public void MultiCheckboxGroupChecksNoMoreThanItsCount()
    {
        EngineHost.Reset();
        GameObject root = new GameObject("List");
        InviteReceiver receiver = root.AddComponent<InviteReceiver>();
        UIMultiCheckbox[] boxes = new UIMultiCheckbox[3];
        for (int i = 0; i < boxes.Length; i++)
        {
            GameObject go = new GameObject("Box" + i);
            go.transform.parent = root.transform;
            boxes[i] = go.AddComponent<UIMultiCheckbox>();
            boxes[i].radioButtonRoot = root.transform;
            // All three boxes share one root and a limit of 2 checked at once, and they report to
            // the root.
            boxes[i].radioMultiCount = 2;
            boxes[i].eventReceiver = root;
        }

        boxes[0].isChecked = true;
        boxes[1].isChecked = true;
        boxes[2].isChecked = true;
        // The third check is refused because two are checked, and only the two accepted checks
        // reached the receiver.
        Assert.False(boxes[2].isChecked);
        Assert.Equal(2, receiver.m_Invited);

        boxes[0].isChecked = false;
        // Unchecking the first makes room for the third, and that uncheck is the one cancel.
        boxes[2].isChecked = true;
        Assert.True(boxes[2].isChecked);
        Assert.Equal(1, receiver.m_Cancelled);

        // Clearing CheckedInstantly reports no cancel.
        boxes[1].CheckedInstantly = false;
        Assert.Equal(1, receiver.m_Cancelled);
    }

    [Fact]
    public void SceneFindsItsDevicesByIndex()
    {
        EngineHost.Reset();
        GameObject level = new GameObject("Level");
        CSceneBehaviour scene = level.AddComponent<CSceneBehaviour>();
        GameObject swing = new GameObject("Swing");
        swing.AddComponent<SceneItem>();
        // One step lets the scene behaviour become Current; the only item is found at index 0, and
        // index 4 gives null.
        EngineHost.Step();

        Assert.Same(scene, CSceneBehaviour.Current);
        Assert.Same(swing.GetComponent<SceneItem>(), CSceneBehaviour.Current.GetSceneObjByIndex(0));
        Assert.Null(CSceneBehaviour.Current.GetSceneObjByIndex(4));
    }

    [Fact]
    public void DeviceStateWithoutAnimationEndsAtOnce()
    {
        EngineHost.Reset();
        GameObject level = new GameObject("Level");
        level.AddComponent<CSceneBehaviour>();
        level.AddComponent<SceneBehaviourHandler>();
        SceneItem device = new GameObject("Device").AddComponent<SceneItem>();
        GameObject role = new GameObject("Role");
        PlayerBase player = role.AddComponent<PlayerBase>();
        role.AddComponent<PlayerAmusementStyle>();

        object finished = null;
        SceneBehaviourParam param = new SceneBehaviourParam();
        param.m_Player = player;
        param.m_SceneItem = device;
        param.m_ActionState = AmuseActionState.Create;
        param.m_OnFinish = delegate (object data) { finished = data; };
        param.m_FinishData = "egg";
        // SendMessage calls DoState on the level's components. With no animation the state ends
        // within the call, so the finish callback already has its data.
        level.SendMessage("DoState", param);
        Assert.Equal("egg", finished);
    }

    [Fact]
    public void CoupleAnimationsAreReadInStepOrder()
    {
        // A header row, then one row per step with the boy's and the girl's animation; true gives
        // the first column in row order, false the second.
        byte[] table = System.Text.Encoding.UTF8.GetBytes("BoyAni\tGirlAni\nHug_B\tHug_G\nKiss_B\tKiss_G\n");
        LoveDance.Client.Data.StaticData.CoupleAnimationMgr.ParseCoupleAnimationData(new MemoryStream(table));
        Assert.Equal(new[] { "Hug_B", "Kiss_B" }, LoveDance.Client.Data.StaticData.CoupleAnimationMgr.GetCoupleAnimation(true).ToArray());
        Assert.Equal(new[] { "Hug_G", "Kiss_G" }, LoveDance.Client.Data.StaticData.CoupleAnimationMgr.GetCoupleAnimation(false).ToArray());
    }
}
