/*
 * Runs one TCP session at a time, split between the main thread and a background thread that owns
 * all reads. SendMsg either writes a frame at once or, for a login with no connection, keeps it
 * and starts ConnectAndReceive on a new thread. That thread connects, publishes the stream, then
 * loops in Receive, turning frames into messages in s_Received, which ProcessNetwork drains.
 * s_Lock guards all shared static state, and the generation number lets a thread tell whether it
 * still owns the session before it publishes anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using LoveDance.Client.Data.Setting;
using UnityEngine;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The TCP connection to the game server (address in ServerSetting). A frame is the ushort length
    /// of the whole frame, the ushort message type, then the body. A receive thread cuts the frames,
    /// makes each message through GameMsgFactory and queues it; ProcessNetwork, once a frame on the
    /// main thread, hands the queued messages to the observers. The connect result and the loss of the
    /// connection arrive the same way, as GAMEMSG_SYSTEM_connect and GAMEMSG_SYSTEM_disconnect.
    /// A login message sent while there is no connection is kept and a connect is started; once the
    /// connect succeeds, SendLoginMessage sends it.
    /// </summary>
    public static class NetworkMgr
    {
        /// <summary>
        /// Two ushorts: the frame length, which counts these four bytes too, and the message type.
        /// </summary>
        private const int HeadSize = 4;

        private static readonly object s_Lock = new object();
        /// <summary>
        /// Filled by the receive thread with decoded messages and connect outcomes, drained by
        /// ProcessNetwork; every access is under s_Lock.
        /// </summary>
        private static readonly Queue<GameMsgBase> s_Received = new Queue<GameMsgBase>();

        /// <summary>
        /// StartConnect copies these, so a connect uses the address from the last InitNetwork call.
        /// </summary>
        private static string s_strServerIP = string.Empty;
        private static int s_nServerPort = 0;

        // Guarded by s_Lock. Each connect gets a new generation; what an older one reports is dropped.
        private static int s_nGeneration = 0;
        /// <summary>
        /// True from StartConnect until the attempt ends, so further login sends meanwhile only
        /// replace s_LoginMsg instead of starting another thread.
        /// </summary>
        private static bool s_bConnecting = false;
        /// <summary>
        /// Non-null only while connected; senders copy it under the lock and write to it outside.
        /// </summary>
        private static NetworkStream s_Stream = null;
        /// <summary>
        /// At most one login is kept; a newer one overwrites the older.
        /// </summary>
        private static GameMsgBase s_LoginMsg = null;

        public static void InitNetwork()
        {
            s_strServerIP = ServerSetting.GameServerIP;
            s_nServerPort = ServerSetting.GameServerPort;
            lock (s_Lock)
            {
                s_Received.Clear();
                s_LoginMsg = null;
            }
        }

        public static void SendMsg(GameMsgBase msg)
        {
            NetworkStream stream;
            lock (s_Lock)
            {
                // The stream is copied under the lock and written after leaving it, so a slow
                // write never blocks the receive thread's enqueues.
                stream = s_Stream;
                if (stream == null)
                {
                    if (IsLoginMsg(msg))
                    {
                        s_LoginMsg = msg;
                        if (!s_bConnecting)
                        {
                            StartConnect();
                        }
                    }
                    else
                    {
                        // Any other message is dropped rather than queued; only a login can open
                        // the connection.
                        Debug.LogWarning("NetworkMgr: not connected, message " + msg.m_nMsgType + " dropped");
                    }
                    return;
                }
            }
            Write(stream, msg);
        }

        /// <summary>
        /// Sends the login message kept while the connection was made.
        /// </summary>
        public static void SendLoginMessage()
        {
            GameMsgBase msg;
            NetworkStream stream;
            lock (s_Lock)
            {
                msg = s_LoginMsg;
                stream = s_Stream;
                // Returns before the connect finishes or once the login is already sent; clearing
                // it under the lock means it goes out at most once.
                if (msg == null || stream == null)
                {
                    return;
                }
                s_LoginMsg = null;
            }
            Write(stream, msg);
        }

        /// <summary>
        /// Dispatches the messages that have arrived since the last call.
        /// </summary>
        public static void ProcessNetwork()
        {
            MsgWaitControl.Update();
            int count;
            lock (s_Lock)
            {
                // The count is fixed first, so messages that arrive while observers run wait for
                // the next call instead of extending this loop.
                count = s_Received.Count;
            }
            for (int i = 0; i < count; ++i)
            {
                GameMsgBase msg;
                // Each dequeue takes the lock on its own, so the receive thread can enqueue
                // between dispatches and observers run with no lock held.
                lock (s_Lock)
                {
                    msg = s_Received.Dequeue();
                }
                MsgWaitControl.OnMsgArrived(msg.m_nMsgType);
                NetMsgObserver.Dispatch(msg);
            }
        }

        /// <summary>
        /// The messages that open a session: login and account creation.
        /// </summary>
        private static bool IsLoginMsg(GameMsgBase msg)
        {
            return msg.m_nMsgType == (ushort)GameMsgType.MSG_C2S_Login || msg.m_nMsgType == (ushort)GameMsgType.MSG_C2S_CreateAccount;
        }

        // Called with s_Lock held.
        private static void StartConnect()
        {
            // Incrementing the generation marks every older receive thread as stale.
            s_bConnecting = true;
            int generation = ++s_nGeneration;
            // Copied into locals so the thread keeps these values even if InitNetwork changes the
            // fields later.
            string ip = s_strServerIP;
            int port = s_nServerPort;
            Thread thread = new Thread(() => ConnectAndReceive(ip, port, generation));
            // A background thread does not keep the process alive after the main thread ends.
            thread.IsBackground = true;
            thread.Name = "NetworkMgr";
            thread.Start();
        }

        private static void ConnectAndReceive(string ip, int port, int generation)
        {
            TcpClient client = new TcpClient();
            // Disables Nagle's algorithm so small frames are sent without waiting to be batched.
            client.NoDelay = true;
            try
            {
                client.Connect(ip, port);
            }
            catch (Exception e)
            {
                client.Close();
                Debug.LogWarning("NetworkMgr: connect to " + ip + ":" + port + " failed: " + e.Message);
                lock (s_Lock)
                {
                    if (generation == s_nGeneration)
                    {
                        // A failed attempt drops the kept login and queues a connect message whose
                        // m_bSucceed is not set here, unlike the success path; the next login send
                        // starts a fresh attempt.
                        s_bConnecting = false;
                        s_LoginMsg = null;
                        s_Received.Enqueue(new GAMEMSG_SYSTEM_connect());
                    }
                }
                return;
            }

            NetworkStream stream = client.GetStream();
            lock (s_Lock)
            {
                // A newer attempt owns the session, so this connection is closed without being
                // published.
                if (generation != s_nGeneration)
                {
                    client.Close();
                    return;
                }
                s_bConnecting = false;
                s_Stream = stream;
                GAMEMSG_SYSTEM_connect connected = new GAMEMSG_SYSTEM_connect();
                connected.m_bSucceed = true;
                s_Received.Enqueue(connected);
            }

            // Blocks until the peer closes, a read fails, or a bad frame ends the loop.
            Receive(stream);

            client.Close();
            lock (s_Lock)
            {
                // Only the current generation clears the stream and reports the loss, so a stale
                // thread cannot tear down a newer session.
                if (generation == s_nGeneration)
                {
                    s_Stream = null;
                    s_Received.Enqueue(new GAMEMSG_SYSTEM_disconnect());
                }
            }
        }

        /// <summary>
        /// Reads frames until the connection ends.
        /// </summary>
        private static void Receive(NetworkStream stream)
        {
            byte[] head = new byte[HeadSize];
            try
            {
                while (ReadFull(stream, head, 0, HeadSize))
                {
                    // Example: a head giving length 10 and type 7 means a six-byte body follows.
                    int length = BitConverter.ToUInt16(head, 0);
                    ushort msgType = BitConverter.ToUInt16(head, 2);
                    // A length below four cannot even cover the header, so the frame boundary is
                    // lost and the connection is abandoned.
                    if (length < HeadSize)
                    {
                        Debug.LogError("NetworkMgr: bad frame length " + length);
                        return;
                    }
                    // A length of exactly four gives an empty body, and ReadFull with a zero count
                    // returns true at once.
                    byte[] body = new byte[length - HeadSize];
                    if (!ReadFull(stream, body, 0, body.Length))
                    {
                        return;
                    }
                    // The body has been read in full before decoding, so a skipped or failed
                    // message still leaves the stream at the start of the next frame.
                    GameMsgBase msg = Decode(msgType, body);
                    if (msg != null)
                    {
                        lock (s_Lock)
                        {
                            s_Received.Enqueue(msg);
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static GameMsgBase Decode(ushort msgType, byte[] body)
        {
            // The factory turns the type into a new message object; null means the type is
            // unknown.
            GameMsgBase msg = GameMsgFactory.CreateMsg(msgType);
            if (msg == null)
            {
                Debug.LogWarning("NetworkMgr: no message class for type " + msgType + ", frame skipped");
                return null;
            }
            NetReadBuffer dataIn = new NetReadBuffer(body);
            try
            {
                // A throwing decoder costs only this frame; the connection stays up.
                msg.doDecode(dataIn);
            }
            catch (Exception e)
            {
                Debug.LogError("NetworkMgr: decoding " + msg.GetType().Name + " failed: " + e.Message);
                return null;
            }
            // Leftover body bytes are only logged; the message is still delivered.
            if (dataIn.Remaining != 0)
            {
                Debug.LogWarning("NetworkMgr: " + msg.GetType().Name + " left " + dataIn.Remaining + " bytes unread");
            }
            return msg;
        }

        private static bool ReadFull(NetworkStream stream, byte[] buffer, int offset, int count)
        {
            // Read may return fewer bytes than asked, hence the loop: asking for 4 and getting 3,
            // then 1, still returns true.
            while (count > 0)
            {
                int n = stream.Read(buffer, offset, count);
                // Zero means the peer closed the connection.
                if (n <= 0)
                {
                    return false;
                }
                offset += n;
                count -= n;
            }
            return true;
        }

        private static void Write(NetworkStream stream, GameMsgBase msg)
        {
            NetWriteBuffer dataOut = new NetWriteBuffer();
            // The body is encoded first because the header needs its size.
            msg.doEncode(dataOut);
            int length = HeadSize + dataOut.Length;
            // The length field is a ushort: a 65531-byte body gives 65535 and fits, while 65532
            // gives 65536 and the message is dropped unsent.
            if (length > ushort.MaxValue)
            {
                Debug.LogError("NetworkMgr: " + msg.GetType().Name + " is too long for a frame (" + length + " bytes)");
                return;
            }
            byte[] frame = new byte[length];
            BitConverter.GetBytes((ushort)length).CopyTo(frame, 0);
            BitConverter.GetBytes(msg.m_nMsgType).CopyTo(frame, 2);
            dataOut.ToArray().CopyTo(frame, HeadSize);
            try
            {
                // Locking the stream keeps two senders from interleaving the bytes of their
                // frames.
                lock (stream)
                {
                    stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception e)
            {
                // The receive thread sees the closed connection and raises the disconnect.
                Debug.LogWarning("NetworkMgr: send failed: " + e.Message);
                stream.Close();
            }
        }
    }
}
