// Stand-in of the game server: the info center of the message box, its news (type 0) and social messages
// (type 1) of res/Data/InfoCenter.txt. Their keys go with the role ("Notification"), their texts when the
// client asks for them; an entry asked for that the table no longer has is deleted on the client.
using System;
using System.Collections.Generic;
using System.Globalization;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Session
    {
        private const byte InfoCenterDeleted = 3;

        static partial void AddInfoCenterRequests()
        {
            Add(GameMsgType.MSG_C2S_InfoCenterGetIDRes, () => new GameMsg_C2S_InfoCenterGetIDRes(), (s, m) => s.OnInfoCenterGetIDRes((GameMsg_C2S_InfoCenterGetIDRes)m));
        }

        /// <summary>
        /// The entries' keys as MsgBoxData.SerializeMsgBoxData reads them: a count, then each type, id and
        /// update time.
        /// </summary>
        private static byte[] InfoCenterKeys()
        {
            List<string[]> rows = new List<string[]>(Tables.Rows("InfoCenter.txt"));
            NetWriteBuffer keys = new NetWriteBuffer();
            keys.PutUShort((ushort)rows.Count);
            foreach (string[] row in rows)
            {
                keys.PutByte(byte.Parse(row[1]));
                keys.PutUInt(uint.Parse(row[0]));
                keys.PutUInt(InfoCenterTime(row[7]));
            }
            return keys.ToArray();
        }


        /// <summary>
        /// The seconds since 1970 of the row's date.
        /// </summary>
        private static uint InfoCenterTime(string date)
        {
            DateTime day = DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            return (uint)(day - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        /// <summary>
        /// The whole entries of the ids asked for (InfoCenterTranFull); an id the table no longer has is told
        /// deleted (MSG_S2C_InfoCenterChange) first.
        /// </summary>
        private void OnInfoCenterGetIDRes(GameMsg_C2S_InfoCenterGetIDRes request)
        {
            Dictionary<uint, string[]> rows = new Dictionary<uint, string[]>();
            foreach (string[] row in Tables.Rows("InfoCenter.txt"))
            {
                rows[uint.Parse(row[0])] = row;
            }
            NetWriteBuffer body = new NetWriteBuffer();
            List<string[]> found = new List<string[]>();
            foreach (uint id in request.m_listIDs)
            {
                string[] row;
                if (rows.TryGetValue(id, out row))
                {
                    found.Add(row);
                }
                else
                {
                    // the ids are one table's, so the id is dropped from the list of either type
                    for (byte type = 0; type <= 1; ++type)
                    {
                        byte keyType = type;
                        Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_InfoCenterChange, w =>
                        {
                            w.PutByte(InfoCenterDeleted);
                            w.PutByte(keyType);
                            w.PutUInt(id);
                            w.PutUInt(0);
                        }));
                    }
                }
            }
            body.PutByte(0);
            body.PutUShort((ushort)found.Count);
            foreach (string[] row in found)
            {
                body.PutUInt(uint.Parse(row[0]));
                body.PutByte(byte.Parse(row[1]));
                body.PutByte(byte.Parse(row[2]));
                body.PutPerfixString(row[3]);
                body.PutPerfixString(row[4]);
                body.PutPerfixString(row[5]);
                body.PutPerfixString(row[6]);
                body.PutUInt(InfoCenterTime(row[7]));
            }
            Send(new GameMsg_S2C_Body(GameMsgType.Msg_S2C_InfoCenterGetIDRes, body));
        }
    }
}
