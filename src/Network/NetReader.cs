using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

namespace Network
{
    /// <summary>
    /// 网络消息接收器
    /// UpdateRead runs on the receive thread: it reads what the stream has, undoes the sender's XOR
    /// (NetDefine.NET_SOCKET_ENCRYPT_KEY), cuts frames by their u16 total length (header included)
    /// and queues them. DispatchNetMsg runs on the main thread and hands each queued frame, in
    /// arrival order, to NetworkMgr.ProcessMsg.
    /// </summary>
    public class NetReader
    {
        private List<NetPacket> m_recvMessageList = new List<NetPacket>();
        private List<NetPacket> m_tempRecvMessageList = new List<NetPacket>();

        private NetworkStream m_stream;

        // Bytes received and not yet cut into frames; m_nBufLen of them are in use.
        private byte[] m_szBuf = new byte[NetDefine.MAX_MSG_SIZE_BUFFER];
        private int m_nBufLen = 0;

        public NetReader()
        {
        }

        /// <summary>
        /// A new stream (or null) drops the bytes left over from the previous one.
        /// </summary>
        public void init(NetworkStream stream)
        {
            lock (m_szBuf)
            {
                m_stream = stream;
                m_nBufLen = 0;
            }
        }

        /// <summary>
        /// 接收数据并切分消息包。Blocks until the stream has data. The peer closing the stream, or a
        /// length outside DEFAULT_HEAD_SIZE..MAX_MSG_SIZE (the stream can no longer be cut), drops
        /// the stream and reports the disconnect.
        /// </summary>
        public void UpdateRead()
        {
            NetworkStream stream = m_stream;
            if (stream == null)
            {
                return;
            }

            byte[] bRecv = new byte[NetDefine.MAX_MSG_SIZE];
            int nRead = 0;
            try
            {
                nRead = stream.Read(bRecv, 0, bRecv.Length);
            }
            catch (Exception)
            {
                nRead = 0;
            }

            lock (m_szBuf)
            {
                // The stream was replaced or dropped (Close) while this read was waiting.
                if (stream != m_stream)
                {
                    return;
                }
                if (nRead <= 0)
                {
                    Drop();
                    return;
                }

                for (int i = 0; i < nRead; i++)
                {
                    m_szBuf[m_nBufLen + i] = (byte)(bRecv[i] ^ NetDefine.NET_SOCKET_ENCRYPT_KEY);
                }
                m_nBufLen += nRead;

                int nPos = 0;
                while (m_nBufLen - nPos >= NetDefine.DEFAULT_MSGSIZE_SIZE)
                {
                    int nMsgSize = BitConverter.ToUInt16(m_szBuf, nPos);
                    if (nMsgSize < NetDefine.DEFAULT_HEAD_SIZE || nMsgSize > NetDefine.MAX_MSG_SIZE)
                    {
                        Debug.LogError("Msg Error size " + nMsgSize);
                        Drop();
                        return;
                    }
                    if (m_nBufLen - nPos < nMsgSize)
                    {
                        break;
                    }

                    short usMsgId = BitConverter.ToInt16(m_szBuf, nPos + NetDefine.DEFAULT_MSGSIZE_SIZE);
                    byte[] data = new byte[nMsgSize - NetDefine.DEFAULT_HEAD_SIZE];
                    Array.Copy(m_szBuf, nPos + NetDefine.DEFAULT_HEAD_SIZE, data, 0, data.Length);
                    lock (m_recvMessageList)
                    {
                        m_recvMessageList.Add(new NetPacket((short)nMsgSize, usMsgId, data));
                    }
                    nPos += nMsgSize;
                }

                // 剩余的半个包移到缓冲区开头
                Array.Copy(m_szBuf, nPos, m_szBuf, 0, m_nBufLen - nPos);
                m_nBufLen -= nPos;
            }
        }

        // 断开: 丢弃流和未切分的数据 (called under the buffer lock)
        private void Drop()
        {
            m_stream = null;
            m_nBufLen = 0;
            Singleton<NetworkMgr>.singleton.DisConnect();
        }

        /// <summary>
        /// 主线程分发收到的消息
        /// </summary>
        public void DispatchNetMsg()
        {
            lock (m_recvMessageList)
            {
                m_tempRecvMessageList.AddRange(m_recvMessageList);
                m_recvMessageList.Clear();
            }

            foreach (NetPacket packet in m_tempRecvMessageList)
            {
                try
                {
                    Singleton<NetworkMgr>.singleton.ProcessMsg(new NetMsgBase(packet));
                }
                catch (Exception e)
                {
                    Debug.LogError("Msg " + packet.msgId + " " + e);
                }
            }
            m_tempRecvMessageList.Clear();
        }
    };
}
