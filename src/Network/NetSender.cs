/*
 * Queues outgoing messages and writes them to a NetworkStream in batches. AddMessage may be called
 * at any time. UpdateSend, called repeatedly, moves the queue into a second list under the same
 * lock, then frames each message as size, type and body, XORs every byte with
 * NET_SOCKET_ENCRYPT_KEY and writes it. init must supply a stream first; until then UpdateSend
 * returns early and the messages stay queued. An IOException drops the stream and asks NetworkMgr
 * to disconnect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Network
{
    /// <summary>
    /// 网络消息发送器
    /// </summary>
    public class NetSender
    {
        /// <summary>
        /// AddMessage and the swap in UpdateSend both lock on this list itself.
        /// </summary>
        private List<NetMsgBase> m_sendMessageList = new List<NetMsgBase>();
        /// <summary>
        /// Lets the writes run outside the lock; it is cleared at the end of every UpdateSend.
        /// </summary>
        private List<NetMsgBase> m_tempSendMessageList = new List<NetMsgBase>();

        private NetworkStream m_stream;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetSender"/> class. 
        /// 构造函数，不做初始化。
        /// </summary>
        public NetSender()
        {
        }

        /// <summary>
        /// 添加消息体到发送队列
        /// </summary>
        /// <param name="msg"></param>
        public void AddMessage(NetMsgBase msg)
        {
            lock (m_sendMessageList)
            {
                m_sendMessageList.Add(msg);
            }
        }
        /// <summary>
        /// Replaces the stream and closes any earlier one first.
        /// </summary>
        public void init(NetworkStream stream)
        {
            if (m_stream != null)
                m_stream.Close();
            m_stream = stream;
        }

        /// <summary>
        /// 更新发送队列信息并发送至服务器。
        /// </summary>
        /// <returns></returns>
        public void UpdateSend()
        {
            // 要发送的消息队列为空时直接返回
            if (m_sendMessageList.Count < 1)
            {
                return;
            }

            // 检查连接状态，未连接，则直接返回
            if (m_stream == null || !m_stream.CanWrite)
            {
                return;
            }

            lock (m_sendMessageList)
            {
                m_tempSendMessageList.AddRange(m_sendMessageList);
                m_sendMessageList.Clear();
            }

            foreach (NetMsgBase msgbase in m_tempSendMessageList)
            {
                try
                {
                    int nMsgSize = msgbase.GetSize();
                    // A message whose size is below the header size or above MAX_MSG_SIZE is
                    // logged and skipped, and the rest of the batch still goes out.
                    if (nMsgSize < NetDefine.DEFAULT_HEAD_SIZE ||
                        nMsgSize > NetDefine.MAX_MSG_SIZE
                        )
                    {
                        Debug.LogError("Msg Error" + msgbase.GetMsgType() + " " + msgbase.GetSize());
                        continue;
                    }

                    // 这样做能够减少内存分配                    
                    byte[] bSendMsg = new byte[nMsgSize];
                    int nBytePos = 0;
                    // s_uMsgSize
                    byte[] values = BitConverter.GetBytes(msgbase.GetSize());
                    // BitConverter gives the bytes in machine order and only the first
                    // DEFAULT_MSGSIZE_SIZE of them are copied, so on a little-endian machine these
                    // are the low-order bytes of the size.
                    Array.Copy(values, 0, bSendMsg, nBytePos, NetDefine.DEFAULT_MSGSIZE_SIZE);
                    nBytePos += 2;
                    // s_uMsgType
                    byte[] typeValues = System.BitConverter.GetBytes(msgbase.GetMsgType());
                    Array.Copy(typeValues, 0, bSendMsg, nBytePos, NetDefine.DEFAULT_MSGID_SIZE);
                    nBytePos += 2;
                    // Body
                    Array.Copy(msgbase.m_szBuf, 0, bSendMsg, nBytePos, nMsgSize - NetDefine.DEFAULT_HEAD_SIZE);

                    for (int i = 0; i < bSendMsg.Length; i++)
                    {
                        bSendMsg[i] ^= NetDefine.NET_SOCKET_ENCRYPT_KEY;
                    }
                    m_stream.Write(bSendMsg, 0, bSendMsg.Length);
                }
                catch (IOException)
                {
                    // 当发送失败时候，断开连接，防止因为不断发送消息而造成数据越来越多
                    m_stream = null;
                    // From here m_stream is null, so the later messages in this batch throw on
                    // Write and fall into the general catch. The Flush below is also skipped.
                    Singleton<NetworkMgr>.singleton.DisConnect();
                }
                catch (Exception)
                {
                }
            }

            // Flushes once per batch rather than once per message.
            if (m_tempSendMessageList.Count > 0 && m_stream != null)
            {
                m_stream.Flush();
            }
            m_tempSendMessageList.Clear();
        }
    };
}
