/*
 * Defines small holders for loaded assets, UI tags and server entries, plus the binary message
 * layer of the client's network code. NetDefine fixes the frame layout: a 4-byte head made of a
 * 2-byte size and a 2-byte ID, then a body, with at most 1024 bytes per message. NetPacket carries
 * a received frame's size, ID and body. NetMsgBase copies that body into its own 1024-byte buffer
 * and offers sequential readers that advance m_usPos, or, after Init, writers that append at
 * m_usSize. In both directions m_usSize counts the head while m_szBuf holds only the body, so
 * writes land at m_usSize - 4 and reading ends when m_usPos + 4 reaches m_usSize.
 */
using Network;
using System;
using UnityEngine;

public class CMapLockModel : MonoBehaviour
{
    public int mapLockTypeID = 0;       //mapLock表ID
    public UnityEngine.Object model = null;             //对应mapLock类型的Object资源
}

public class CMountModel
{
    public int modelID = 0;							// 模型编号
    public UnityEngine.Object model = null;			// 模型资源

    // 清空数据
    public void Clear()
    {
        // Only the resource is released; modelID is left unchanged, and the other Clear methods
        // below follow the same rule.
        model = null;
    }
}

public class CObjectModel
{
    public int objectID = 0;						// 场景物体编号
    public UnityEngine.Object model = null;					// 模型资源

    // 清空数据
    public void Clear()
    {
        model = null;
    }
}

public class COperaRoleModel
{
    public int modelID = 0;							// 模型编号
    public UnityEngine.Object model = null;			// 模型资源

    // 清空数据
    public void Clear()
    {
        model = null;
    }
}

public class CRoleModel
{
    public int modelID = 0;							// 模型编号
    public UnityEngine.Object model = null;			// 模型资源

    // 清空数据
    public void Clear()
    {
        model = null;
    }
}

public class CRoleTexture
{
    public int textureID = 0;						// 贴图编号
    public UnityEngine.Texture texture = null;			// 贴图资源

    // 清空数据
    public void Clear()
    {
        // Drops only the texture reference; textureID stays.
        texture = null;
    }
}

public class CUIName : MonoBehaviour
{
    public int nUIID = 0;                           // UIID
    /// <summary>
    /// HideInInspector keeps these fields serialized but hides them in the Unity Inspector, so only
    /// nUIID shows there.
    /// </summary>
    [HideInInspector]
    public int nUIType = 0;                         // UI类型
    [HideInInspector]
    public int nUIHUDTopPanelType = 0;              // HUD顶部panel类型
    [HideInInspector]
    public int nUIHUDBackgroundPanelType = 0;		// HUD底部Panel类型
    [HideInInspector]
    public string strUIName = string.Empty;         // UI名称
}

public class CWeaponModel
{
    public int modelID = 0;							// 模型编号
    public UnityEngine.Object model = null;			// 模型资源

    // 清空数据
    public void Clear()
    {
        model = null;
    }
}

public class CNotificationMessage : MonoBehaviour
{
    public int nType = 0;
    public string strTitle = string.Empty;
    public string strContent = string.Empty;
    public int nTime = 0;
}

// 服务器信息
public class ServerList
{
    public int nID;
    public string strName;
    public string strIP;
    public int nPort;
    public string strOpenTime;
    public string strPubTime;
    public bool bNew;
    public bool bRecommend;
    public int nState;

    /// <summary>
    /// nID and nState are not set here and keep their default of 0, which IsNormalServer counts as
    /// a normal server.
    /// </summary>
    public ServerList()
    {
        strName = string.Empty;
        strIP = string.Empty;
        nPort = 0;
        strOpenTime = string.Empty;
        strPubTime = string.Empty;
        bNew = false;
        bRecommend = false;
    }

    public bool IsNormalServer() { return IsNormalServer(nID); }
    public bool IsReviewServer() { return IsReviewServer(nID); }

    /// <summary>
    /// IDs up to 9999, including zero and negatives, are normal and 10000 to 19999 are review
    /// servers; 20000 and above fall in neither range, so both checks return false.
    /// </summary>
    public static bool IsNormalServer(int nServerID)
    {
        return (nServerID <= 9999);
    }

    public static bool IsReviewServer(int nServerID)
    {
        return (nServerID >= 10000) && (nServerID <= 19999);
    }

    // 服务器开服时间
    public DateTime GetOpenTime()
    {
        // DateTime.Parse uses the current culture. An empty or malformed strOpenTime (the
        // constructor leaves it empty) makes Parse throw, and the current local time is returned
        // instead, so a caller cannot tell a missing time from now.
        DateTime Time = DateTime.Now;
        try
        {
            Time = DateTime.Parse(strOpenTime);
        }
        catch (System.Exception)
        {
            Time = DateTime.Now;
        }
        return Time;
    }

    public DateTime GetPubTime()
    {
        // Same fallback as GetOpenTime, applied to strPubTime.
        DateTime Time = DateTime.Now;
        try
        {
            Time = DateTime.Parse(strPubTime);
        }
        catch (System.Exception)
        {
            Time = DateTime.Now;
        }
        return Time;
    }
}

public class CLightingEffect
{
    public int lightingEffectTypeID = 0;                            // 特效编号
    public UnityEngine.Object lightingEffect = null;                // 特效资源

    public void Clear()
    {
        lightingEffect = null;
    }
}

namespace Network
{
    // 网络解析定义
    public class NetDefine
    {
        // size设置
        public static int DEFAULT_MSGID_SIZE = 2;                   // msgid大小
        public static int DEFAULT_MSGSIZE_SIZE = 2;                 // msgsize大小
        public static int DEFAULT_HEAD_SIZE = 4;                    // 包头总大小
        public static int MAX_MSG_SIZE = 1024;                      // 消息最大大小
        /// <summary>
        /// 1024 * 256 = 262144 bytes.
        /// </summary>
        public static int MAX_MSG_SIZE_BUFFER = MAX_MSG_SIZE * 256; // buffer最大大小

        public static byte NET_SOCKET_ENCRYPT_KEY = 165;            // NET通信密钥

        /// <summary>
        /// Encoding name that the string writers pass to Encoding.GetEncoding.
        /// </summary>
        public static string PAGE_CODE = "utf-8";
    }

    // 网络封包
    public class NetPacket
    {
        /// <summary>
        /// Both are signed 16-bit; NetMsgBase treats msgsize as including the 4-byte head.
        /// </summary>
        public short msgsize;                       // 消息总长度
        public short msgId;                         // 消息ID
        public byte[] data = null;                  // 数据

        public NetPacket()
        {
        }

        public NetPacket(short usLength, short usMsgId, byte[] bData)
        {
            msgsize = usLength;
            msgId = usMsgId;
            data = bData;
        }

        #region 静态方法

        // 拷贝字节
        public static byte[] Truncate(byte[] msg)
        {
            // msg是完整的结构，包括两个字节的总长度、两个字节的msgId和数据
            if (msg.Length < NetDefine.DEFAULT_HEAD_SIZE)
            {
                return msg;
            }

            // The first two bytes are read as the total length in the machine's byte order. A
            // frame shorter than the head, or whose declared length is below 4 or beyond the
            // array, is returned unchanged.
            ushort length = BitConverter.ToUInt16(msg, 0);
            if (length < NetDefine.DEFAULT_HEAD_SIZE || length > msg.Length)
            {
                return msg;
            }
            // Example: length 10 gives a 10-byte array whose first 6 bytes are msg[4..9], the body
            // without its head.
            byte[] arr = new byte[length];
            Array.Copy(msg, NetDefine.DEFAULT_HEAD_SIZE, arr, 0, length - NetDefine.DEFAULT_HEAD_SIZE);

            return arr;
        }

        #endregion
    };

    // 网络消息基类
    public class NetMsgBase
    {
        /// <summary>
        /// Read cursor into the body; it starts at 0, and the fixed-size readers add their width
        /// even when they return a default.
        /// </summary>
        public short m_usPos;							// 当前数据位置
        /// <summary>
        /// Counts the 4-byte head plus the body; Init sets it to 4 and each writer grows it, while
        /// received messages take it from the packet.
        /// </summary>
        public short m_usSize;							// 消息大小
        public short m_usType;							// 消息类型
        /// <summary>
        /// Holds only the body, never the head; every instance allocates MAX_MSG_SIZE bytes.
        /// </summary>
        public byte[] m_szBuf = new byte[NetDefine.MAX_MSG_SIZE];			// 数据

        public NetMsgBase()
        {
            m_usPos = 0;
        }

        // 包装更新数据
        public NetMsgBase(short usSize, short usType, byte[] szBuf)
        {
            m_usPos = 0;

            m_usSize = usSize;
            m_usType = usType;

            // Copies at most 1024 bytes; a longer source is cut off, and a null or empty one
            // leaves the buffer all zero.
            if (null != szBuf && szBuf.Length > 0)
            {
                Array.Copy(szBuf, 0, m_szBuf, 0, Math.Min(szBuf.Length, m_szBuf.Length));
            }
        }

        // 解析网络包，初始化本地数据
        public NetMsgBase(NetPacket m)
        {
            // 获得NetPacket网络包信息
            if (null == m) return;

            // A null packet returns before this point with size and type at 0, so CheckMsgEnd
            // reports such a message as finished at once.
            m_usPos = 0;

            m_usSize = m.msgsize;   // 全部消息大小
            m_usType = m.msgId;     // 消息ID

            if (null != m.data && m.data.Length > 0)
            {
                // 拷贝data数据，不包括msgId和msgsize的2字节数据
                Array.Copy(m.data, 0, m_szBuf, 0, Math.Min(m.data.Length, m_szBuf.Length));
            }
        }

        // 数据位置
        public void ResetPos()
        {
            m_usPos = 0;
        }

        // 获得消息大小
        public short GetSize()
        {
            return m_usSize;
        }

        // 获得消息类型
        public short GetMsgType()
        {
            return m_usType;
        }

        // 获得数据
        public byte[] GetMsgBuf()
        {
            return m_szBuf;
        }

        // 数据解析
        public virtual bool Read()
        {
            return true;
        }

        // 处理收到的网络消息
        public virtual bool Process()
        {
            return true;
        }
        #region 数据读取方法

        // 检测数据读取是否完整
        public bool CheckMsgEnd()
        {
            // Example: m_usSize 10 means a 6-byte body, and the message counts as fully read once
            // m_usPos reaches 6.
            if (m_usPos + NetDefine.DEFAULT_HEAD_SIZE >= GetSize())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The first test keeps the read inside the declared body and the second inside the buffer.
        /// On either failure the cursor still moves past the field, so later reads keep their
        /// offsets and return 0 for each missing field.
        /// </summary>
        public byte ReadByte()
        {
            // 检查是否可以读取
            if (m_usPos + NetDefine.DEFAULT_HEAD_SIZE + 1 > GetSize())
            {
                m_usPos++;
                return 0;
            }
            if (m_usPos < 0 || m_usPos >= m_szBuf.Length)
            {
                m_usPos++;
                return 0;
            }

            byte value = m_szBuf[m_usPos];

            m_usPos++;

            return value;
        }

        /// <summary>
        /// Example with m_usSize 10 (6-byte body): at m_usPos 4, 4 + 4 + 2 = 10 is allowed; at
        /// m_usPos 5 the read fails, returns 0 and moves the cursor to 7.
        /// </summary>
        public short ReadShort()
        {
            // 检查是否可以读取
            if (m_usPos + NetDefine.DEFAULT_HEAD_SIZE + 2 > GetSize())
            {
                m_usPos += 2;
                return 0;
            }
            if (m_usPos < 0 || m_usPos + 2 > m_szBuf.Length)
            {
                m_usPos += 2;
                return 0;
            }

            // BitConverter decodes in the machine's byte order, the same order the writers below
            // produce with GetBytes.
            short value = BitConverter.ToInt16(m_szBuf, m_usPos);

            m_usPos += 2;

            return value;
        }

        public int ReadInt()
        {
            // 检查是否可以读取
            if (m_usPos + NetDefine.DEFAULT_HEAD_SIZE + 4 > GetSize())
            {
                m_usPos += 4;
                return 0;
            }
            if (m_usPos < 0 || m_usPos + 4 > m_szBuf.Length)
            {
                m_usPos += 4;
                return 0;
            }
            int value = BitConverter.ToInt32(m_szBuf, m_usPos);

            m_usPos += 4;

            return value;
        }

        /// <summary>
        /// Needs 8 body bytes left; with m_usSize 10, even m_usPos 0 fails, returning 0 and moving
        /// the cursor to 8.
        /// </summary>
        public long ReadInt64()
        {
            // 检查是否可以读取
            if (m_usPos + NetDefine.DEFAULT_HEAD_SIZE + 8 > GetSize())
            {
                m_usPos += 8;
                return 0;
            }
            if (m_usPos < 0 || m_usPos + 8 > m_szBuf.Length)
            {
                m_usPos += 8;
                return 0;
            }

            long value = BitConverter.ToInt64(m_szBuf, m_usPos);

            m_usPos += 8;

            return value;
        }

        /// <summary>
        /// Layout is a one-byte length followed by that many bytes, so a string holds 0 to 255
        /// bytes; this matches WriteString.
        /// </summary>
        public string ReadLowStr(string strEncoding)
        {
            // 检查是否可以读取
            if (m_usPos + NetDefine.DEFAULT_HEAD_SIZE + 1 > GetSize())
            {
                m_usPos++;
                return string.Empty;
            }
            if (m_usPos < 0 || m_usPos >= m_szBuf.Length)
            {
                m_usPos++;
                return string.Empty;
            }

            // 获得字符串长度
            byte uslen = m_szBuf[m_usPos];

            // The string bytes are bounded against the 1024-byte buffer; when they do not fit,
            // only the length byte is skipped and an empty string is returned.
            if (m_usPos + 1 + uslen > m_szBuf.Length)
            {
                m_usPos++;
                return string.Empty;
            }

            byte[] arr = new byte[uslen];

            // 拷贝字符串
            Array.Copy(m_szBuf, m_usPos + 1, arr, 0, uslen);

            // Example: a length byte of 3 at m_usPos 0 reads bytes 1..3 and leaves the cursor at
            // 4.
            m_usPos++;

            m_usPos += uslen;

            // 获得字符串
            string strSzBuf = System.Text.Encoding.GetEncoding(strEncoding).GetString(arr);

            return strSzBuf;
        }

        /// <summary>
        /// Two-byte length prefix, matching WriteMidString; unlike ReadLowStr, a string can pass
        /// 255 bytes, up to what fits in the buffer.
        /// </summary>
        public string ReadMidStr(string strEncoding)
        {
            // 检查是否可以读取
            if (m_usPos + NetDefine.DEFAULT_HEAD_SIZE + 2 > GetSize())
            {
                m_usPos += 2;
                return string.Empty;
            }
            if (m_usPos < 0 || m_usPos + 2 > m_szBuf.Length)
            {
                m_usPos += 2;
                return string.Empty;
            }

            // 获得字符串长度
            ushort uslen = BitConverter.ToUInt16(m_szBuf, m_usPos);

            if (m_usPos + 2 + uslen > m_szBuf.Length)
            {
                m_usPos += 2;
                return string.Empty;
            }

            byte[] arr = new byte[uslen];

            // 拷贝字符串
            Array.Copy(m_szBuf, m_usPos + 2, arr, 0, uslen);

            m_usPos += 2;

            m_usPos += (short)uslen;

            // 获得字符串
            string strSzBuf = System.Text.Encoding.GetEncoding(strEncoding).GetString(arr);

            return strSzBuf;
        }

        public string ReadMultiByte(int nSize, string strEncoding)
        {
            // Reads a fixed-width field as written by WriteMultiByte. Unlike the other readers,
            // each failure here returns an empty string without moving the cursor.
            if (nSize < 0)
            {
                return string.Empty;
            }

            // 检查是否可以读取
            if (m_usPos + NetDefine.DEFAULT_HEAD_SIZE + nSize > GetSize())
            {
                return string.Empty;
            }
            if (m_usPos < 0 || m_usPos >= m_szBuf.Length || m_usPos + nSize > m_szBuf.Length)
            {
                return string.Empty;
            }

            byte[] arr = new byte[nSize];

            // 拷贝字符串
            Array.Copy(m_szBuf, m_usPos, arr, 0, nSize);

            m_usPos += (short)nSize;

            // 获得字符串
            string strSzBuf = System.Text.Encoding.GetEncoding(strEncoding).GetString(arr).TrimEnd('\0');

            // Trailing zero padding is trimmed, so an 8-byte field holding "ab" and six zero bytes
            // yields "ab".
            return strSzBuf;
        }

        #endregion

        #region 数据写入方法

        public virtual bool Init(short usType)
        {
            // m_usSize starts at the head size so the first body write lands at offset 0 of
            // m_szBuf.
            m_usSize = (short)(NetDefine.DEFAULT_HEAD_SIZE);
            m_usType = usType;

            return true;
        }

        // 写入消息内容
        public bool WriteByte(byte bData)
        {
            // Each writer appends at body offset m_usSize - 4 and returns false without writing
            // when the total would pass 1024.
            int nSize = sizeof(byte);
            if (m_usSize + nSize > NetDefine.MAX_MSG_SIZE)
            {
                return false;
            }

            // Only the first byte of the two-byte conversion is copied.
            byte[] tem = BitConverter.GetBytes((short)bData);
            Array.Copy(tem, 0, m_szBuf, m_usSize - NetDefine.DEFAULT_HEAD_SIZE, nSize);
            m_usSize += (short)nSize;

            return true;
        }

        public bool WriteShort(short usData)
        {
            int nSize = sizeof(short);
            if (m_usSize + nSize > NetDefine.MAX_MSG_SIZE)
            {
                return false;
            }

            byte[] tem = BitConverter.GetBytes(usData);
            Array.Copy(tem, 0, m_szBuf, m_usSize - NetDefine.DEFAULT_HEAD_SIZE, nSize);
            m_usSize += (short)nSize;

            return true;
        }

        /// <summary>
        /// Example after Init: WriteInt fills body bytes 0..3 and m_usSize goes from 4 to 8.
        /// </summary>
        public bool WriteInt(int nData)
        {
            int nSize = sizeof(int);
            if (m_usSize + nSize > NetDefine.MAX_MSG_SIZE)
            {
                return false;
            }

            byte[] tem = BitConverter.GetBytes(nData);
            Array.Copy(tem, 0, m_szBuf, m_usSize - NetDefine.DEFAULT_HEAD_SIZE, nSize);
            m_usSize += (short)nSize;

            return true;
        }

        public bool WriteInt64(Int64 lData)
        {
            int nSize = sizeof(Int64);
            if (m_usSize + nSize > NetDefine.MAX_MSG_SIZE)
            {
                return false;
            }

            byte[] tem = BitConverter.GetBytes(lData);
            Array.Copy(tem, 0, m_szBuf, m_usSize - NetDefine.DEFAULT_HEAD_SIZE, nSize);
            m_usSize += (short)nSize;

            return true;
        }

        // 数据内容为字符数组Byte[]
        public bool WriteBytes(byte[] szBuf)
        {
            // Null or empty input is refused, so an empty array returns false rather than writing
            // nothing.
            if (null == szBuf || szBuf.Length <= 0)
            {
                return false;
            }

            int nSize = szBuf.Length;
            if (m_usSize + nSize > NetDefine.MAX_MSG_SIZE)
            {
                return false;
            }

            Array.Copy(szBuf, 0, m_szBuf, m_usSize - NetDefine.DEFAULT_HEAD_SIZE, nSize);
            m_usSize += (short)nSize;

            return true;
        }

        public bool WriteBytes(byte[] szBuf, int nLength)
        {
            // nLength may be smaller than the array so that only a prefix is written; a longer
            // nLength is refused.
            if (null == szBuf || szBuf.Length <= 0 || szBuf.Length < nLength)
            {
                return false;
            }

            int nSize = nLength;
            if (m_usSize + nSize > NetDefine.MAX_MSG_SIZE)
            {
                return false;
            }

            Array.Copy(szBuf, 0, m_szBuf, m_usSize - NetDefine.DEFAULT_HEAD_SIZE, nSize);
            m_usSize += (short)nSize;

            return true;
        }

        public bool WriteMultiByte(string strData, int nSize, string strEncoding)
        {
            // The field is always nSize bytes, padded with zeros or cut, giving the fixed layout
            // that ReadMultiByte reads back; a null from GetBytesByString makes WriteBytes return
            // false.
            byte[] bytes = GetBytesByString(strData, nSize, strEncoding);

            return WriteBytes(bytes);
        }

        // 数据内容为字符串string
        public bool WriteString(string strData, string strEncoding)
        {
            // 把字符串转换为字节流
            if (null == strData || strData.Length <= 0)
            {
                return false;
            }

            // 得到unicode编码字符串
            byte[] unicodeBytes = System.Text.Encoding.UTF8.GetBytes(strData);
            if (null == unicodeBytes)
            {
                return false;
            }

            // 转换到指定编码格式
            byte[] sz = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.GetEncoding(NetDefine.PAGE_CODE), unicodeBytes);
            if (null == sz)
            {
                return false;
            }

            // The text is taken as UTF-8 and re-encoded with NetDefine.PAGE_CODE before its length
            // is counted. Both limits below are checked before anything is written, so a refused
            // string leaves the message unchanged, and the length must fit the one-byte prefix.
            int nSize = sz.Length;

            // 判断是否可以添加数据
            if (m_usSize + nSize + 1 > NetDefine.MAX_MSG_SIZE || nSize > byte.MaxValue)
            {
                return false;
            }

            // 低8位存储字符串长度
            if (false == WriteByte((byte)nSize))
            {
                return false;
            }

            // 写入字符串
            Array.Copy(sz, 0, m_szBuf, m_usSize - NetDefine.DEFAULT_HEAD_SIZE, nSize);

            // WriteByte already moved m_usSize past the prefix, so the copy above landed right
            // after it and this adds the string length.
            m_usSize += (short)nSize;

            return true;
        }

        public bool WriteMidString(string strData, string strEncoding)
        {
            // 把字符串转换为字节流
            if (null == strData || strData.Length <= 0)
            {
                return false;
            }

            // 得到unicode编码字符串
            byte[] unicodeBytes = System.Text.Encoding.UTF8.GetBytes(strData);
            if (null == unicodeBytes)
            {
                return false;
            }

            // 转换到指定编码格式
            byte[] sz = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.GetEncoding(NetDefine.PAGE_CODE), unicodeBytes);
            if (null == sz)
            {
                return false;
            }

            // Here the length goes into a two-byte prefix, so only the 1024-byte message limit
            // caps the string.
            int nSize = sz.Length;

            // 判断是否可以添加数据
            if (m_usSize + nSize + 2 > NetDefine.MAX_MSG_SIZE)
            {
                return false;
            }

            // 低16位存储字符串长度
            if (false == WriteShort((short)nSize))
            {
                return false;
            }

            // 写入字符串
            Array.Copy(sz, 0, m_szBuf, m_usSize - NetDefine.DEFAULT_HEAD_SIZE, nSize);

            m_usSize += (short)nSize;

            return true;
        }

        public byte[] GetBytesByString(string strValue, int nLength, string strEncoding)
        {
            // Returns null for a non-positive length, which WriteBytes then refuses.
            if (nLength <= 0)
            {
                return null;
            }

            // 得到unicode编码字符串
            byte[] unicodeBytes = System.Text.Encoding.UTF8.GetBytes(strValue);

            if (null == unicodeBytes)
            {
                return null;
            }

            // 转换到指定编码格式
            byte[] sz = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.GetEncoding(NetDefine.PAGE_CODE), unicodeBytes);
            if (null == sz)
            {
                return null;
            }

            // Example: "ab" with nLength 4 gives the two bytes of "ab" followed by two zero bytes;
            // with nLength 1, only the first byte.
            byte[] bytes = new byte[nLength];
            if (sz.Length < nLength)
            {
                Array.Copy(sz, 0, bytes, 0, sz.Length);
            }
            else
            {
                Array.Copy(sz, 0, bytes, 0, nLength);
            }

            return bytes;
        }

        #endregion
    };
}
