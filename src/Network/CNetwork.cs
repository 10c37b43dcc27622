/*
 * Manages one TCP connection to a game server through three background threads and a status value
 * that ProcessClient turns into connect results. Connect checks the address, closes any old
 * connection, sets CONNETING and starts a thread that blocks in TcpClient.Connect. That thread
 * hands the stream to the reader and sender and sets CONNETDONE, or sets CONNTFAIL on any
 * exception. The receive and send threads loop every 10 ms until m_thdStop is set. ProcessClient
 * dispatches received messages, then reports CONNETDONE, CONNTFAIL or DISCONNT to CData.playerInfo
 * and moves the status on.
 */
using System;
using System.Text; //编码转换需要的类
using System.Net.Sockets;
using System.Threading;

namespace Network
{
    #region Client Define

    public class NetClient
    {
        private string m_strIp;										// 服务器IP
        private int m_nPort;											// 服务器端口

        private TcpClient m_client;                                 // .NET TCP连接类
        private NetReader m_reader;									// .NET 网络读写类
        private NetSender m_sender;                                 // .NET 网络消息类

        /// <summary>
        /// Stored as an int and written only through setStatus; the values come from NET_STATUS.
        /// </summary>
        private int m_nStatus = (int)NET_STATUS.NOCNNT;								// 网络状态

        private Thread m_thdMsgThreadConn;									//用来检测异步连接状态线程
        private Thread m_thdMsgThreadRecv;                                  //用来接收消息的线程
        private Thread m_thdMsgThreadSend;                                  //用来发送消息的线程

        /// <summary>
        /// Set to false when a connection succeeds and to true only by Release; both worker loops
        /// test it on each pass.
        /// </summary>
        private bool m_thdStop = false;                                     //线程是否结束
        private System.Object statusLock = new System.Object();             //线程锁

        #region 初始化方法

        public NetClient()
        {
            m_reader = new NetReader();
            m_sender = new NetSender();
        }

        // 连接服务器
        public bool Connect(string strIp, int nPort)
        {
            //检查IP
            if (string.IsNullOrEmpty(strIp))
            {
                return false;
            }

            //检查端口
            if (nPort <= 0 || nPort > 65536)
            {
                return false;
            }

            // 正在连接
            if (m_nStatus == (int)NET_STATUS.CONNETING)
            {
                // While a connect is in progress, a call returns true, even for another address,
                // without changing the target.
                return true;
            }

            // 已经连接了
            if (IsConnect() && (m_strIp == strIp) && (m_nPort == nPort))
            {
                return true;
            }

            // Closing first detaches the old stream from the reader and sender before the new
            // target is stored.
            Close();

            // 赋予IP,端口
            m_strIp = strIp;
            m_nPort = nPort;

            if (null != m_thdMsgThreadConn)
            {
                m_thdMsgThreadConn.Abort();
                m_thdMsgThreadConn = null;
            }

            // True from here only means the attempt was started; success or failure is reported
            // later through ProcessClient.
            setStatus(NET_STATUS.CONNETING);

            m_thdMsgThreadConn = new Thread(RunMsgThreadConn);

            m_thdMsgThreadConn.Start();

            return true;
        }

        //检测是否正在连接
        public bool IsConnecting()
        {
            if (m_nStatus == (int)NET_STATUS.CONNETING)
            {
                return true;
            }
            return false;
        }

        public void DisConnect()
        {
            Close();
        }

        /// <summary>
        /// Status alone is not enough: the client must also still have a readable stream.
        /// </summary>
        public bool IsConnect()
        {
            // 是否连接了服务器
            if (m_nStatus == (int)NET_STATUS.CONNTED || m_nStatus == (int)NET_STATUS.CONNETDONE)
            {
                // 是否连接上服务器
                if (null != m_client && null != m_client.GetStream() && m_client.GetStream().CanRead == true)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsDisconnect()
        {
            return m_nStatus == (int)NET_STATUS.DISCONNT;
        }

        #endregion

        #region 更新方法

        public void Send(NetMsgBase msg)
        {
            if (false == IsConnect())
            {
                return;
            }

            // The message goes to the sender, whose UpdateSend runs on the send thread.
            m_sender.AddMessage(msg);
        }

        public void ProcessClient()
        {
            m_reader.DispatchNetMsg();
            switch (m_nStatus)
            {
                case (int)NET_STATUS.CONNETDONE:
                    {
                        // Each reporting case moves the status on, so a result is reported once:
                        // CONNETDONE becomes CONNTED and CONNTFAIL becomes NOCNNT.
                        CData.playerInfo.ConnectResult(CPlayerInfoData.NETMSG_CONNECT_RESULT.NETMSG_CONNSUCC, string.Empty);
                        setStatus(NET_STATUS.CONNTED);
                    }
                    break;
                case (int)NET_STATUS.CONNTFAIL:
                    {
                        CData.playerInfo.ConnectResult(CPlayerInfoData.NETMSG_CONNECT_RESULT.NETMSG_CONNFAILED, string.Empty);
                        setStatus(NET_STATUS.NOCNNT);
                    }
                    break;
                case (int)NET_STATUS.DISCONNT:
                    {
                        // The client is closed before the disconnect is reported; Close already
                        // sets NOCNNT.
                        DisConnect();
                        CData.playerInfo.ConnectResult(CPlayerInfoData.NETMSG_CONNECT_RESULT.NETMSG_DISCONN, string.Empty);
                        setStatus(NET_STATUS.NOCNNT);
                    }
                    break;
                default:
                    break;
            }
        }

        //异步连接线程
        void RunMsgThreadConn()
        {
            try
            {
                m_client = new TcpClient();
                m_client.Connect(m_strIp, m_nPort);

                //初始化读写类
                m_reader.init(m_client.GetStream());
                m_sender.init(m_client.GetStream());

                //修改状态
                setStatus(NET_STATUS.CONNETDONE);

                m_thdStop = false;

                // The worker threads are created only once and reused by later connections; Close
                // does not stop them, only Release does.
                if (null == m_thdMsgThreadRecv)
                {
                    m_thdMsgThreadRecv = new Thread(RunMsgThreadRecv);
                    m_thdMsgThreadRecv.Start();
                }
                if (null == m_thdMsgThreadSend)
                {
                    m_thdMsgThreadSend = new Thread(RunMsgThreadSend);
                    m_thdMsgThreadSend.Start();
                }
                
                // Clearing the reference marks the connect thread as done, so a later Connect does
                // not abort it.
                m_thdMsgThreadConn = null;
            }
            catch (System.Exception)
            {
                setStatus(NET_STATUS.CONNTFAIL);
            }
        }

        //接收数据包线程
        void RunMsgThreadRecv()
        {
            while (false == m_thdStop)
            {
                m_reader.UpdateRead();
                Thread.Sleep(10);
            }
        }

        //发送数据包线程
        void RunMsgThreadSend()
        {
            while (false == m_thdStop)
            {
                m_sender.UpdateSend();
                Thread.Sleep(10);
            }
        }

        //线程修改当前状态值
        public void setStatus(NET_STATUS status)
        {
            lock (statusLock)
            {
                m_nStatus = (int)status;
            }
        }

        // 关闭连接
        public void Close()
        {
            // The reader and sender are detached from the stream before the client is closed.
            m_reader.init(null);
            m_sender.init(null);

            if (null != m_client)
            {
                m_client.Close();
            }
            m_client = null;
            setStatus(NET_STATUS.NOCNNT);
        }

        #endregion

        // 释放资源
        public void Release()
        {
            // Setting the flag lets the loops end on their own; Abort is then applied to each
            // thread that still exists.
            m_thdStop = true;
            if (null != m_thdMsgThreadRecv)
            {
                m_thdMsgThreadRecv.Abort();
                m_thdMsgThreadRecv = null;
            }
            if (null != m_thdMsgThreadSend)
            {
                m_thdMsgThreadSend.Abort();
                m_thdMsgThreadSend = null;
            }
            if (null != m_thdMsgThreadConn)
            {
                m_thdMsgThreadConn.Abort();
                m_thdMsgThreadConn = null;
            }
        }
    }

    #endregion
};
