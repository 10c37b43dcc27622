// Stand-in for the game's servers (not the real server): HTTP (server list, config, notice, version)
// and the TCP game server, both on 127.0.0.1. Start(port): HTTP on port, TCP on port + 1.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public partial class Server
    {
        private HttpListener m_http;
        private TcpListener m_tcp;
        private Thread m_httpThread;
        private Thread m_tcpThread;
        private readonly List<GameSession> m_sessions = new List<GameSession>();
        private volatile bool m_running;

        public int HttpPort { get; private set; }
        public int TcpPort { get; private set; }

        /// <summary>The one player record; its Account is the account that logs in.</summary>
        public Player Player = new Player();
        // When the last request came in or the last reply went out (DateTime.UtcNow ticks).
        public long LastTraffic;
        // The game's frames and the server's answers take turns: a host running the game's frames beside
        // the server holds Turn through each frame, and the server reads, answers and ticks between them.
        public readonly object Turn = new object();

        // The server's clock: seconds added to the real time. At the start it reads the setting Clock
        // (ClockBase); a test's OpenSiege, OpenMysteryShop or MineHoursEndIn moves it, and back to ClockBase.
        public static int ClockShift, ClockBase;

        /// <summary>The clock reads HH:MM (a time of day) now and runs on from there; empty: the real time.</summary>
        public static void SetClock(string hhmm)
        {
            ClockBase = ClockShift = string.IsNullOrEmpty(hhmm) ? 0 : ClockAt((int)TimeSpan.Parse(hhmm, System.Globalization.CultureInfo.InvariantCulture).TotalSeconds);
        }

        /// <summary>The shift that makes the clock read `daySeconds` into today now.</summary>
        public static int ClockAt(int daySeconds)
        {
            return daySeconds - (int)DateTime.Now.TimeOfDay.TotalSeconds;
        }

        /// <summary>The local date and time by the server's clock.</summary>
        public static DateTime Now { get { return DateTime.Now.AddSeconds(ClockShift); } }

        public void Start(int port)
        {
            Start(port, port + 1);
        }

        public void Start(int httpPort, int tcpPort)
        {
            HttpPort = httpPort;
            TcpPort = tcpPort;

            m_tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            m_tcp.Start();
            m_http = new HttpListener();
            m_http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            m_http.Start();
            m_running = true;

            HttpSite site = new HttpSite(this);
            m_httpThread = new Thread(() => HttpLoop(site));
            m_httpThread.IsBackground = true;
            m_httpThread.Start();
            m_tcpThread = new Thread(TcpLoop);
            m_tcpThread.IsBackground = true;
            m_tcpThread.Start();
            Log("http://127.0.0.1:" + httpPort + "/ and tcp 127.0.0.1:" + tcpPort + ", account '" + Player.Account + "'");
        }

        public void Stop()
        {
            m_running = false;
            try { m_http.Stop(); m_http.Close(); } catch (Exception) { }
            try { m_tcp.Stop(); } catch (Exception) { }
            lock (m_sessions)
            {
                foreach (GameSession s in m_sessions)
                {
                    s.Close();
                }
                m_sessions.Clear();
            }
            m_httpThread.Join(2000);
            m_tcpThread.Join(2000);
        }

        /// <summary>Each session has read every byte its client sent and answered it.</summary>
        public bool Idle
        {
            get
            {
                lock (m_sessions)
                {
                    return m_sessions.TrueForAll(s => s.Idle);
                }
            }
        }

        /// <summary>Closes every client's connection from the server's side, as a network loss does.</summary>
        public void DropClients()
        {
            lock (m_sessions)
            {
                foreach (GameSession s in m_sessions)
                {
                    s.Close();
                }
            }
            Log("tcp: connections dropped");
        }

        public void Log(string line)
        {
            Console.WriteLine("[GameServer] " + line);
        }

        void HttpLoop(HttpSite site)
        {
            while (m_running)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = m_http.GetContext();
                    LastTraffic = DateTime.UtcNow.Ticks;
                }
                catch (Exception)
                {
                    break;
                }
                try
                {
                    site.Serve(ctx);
                }
                catch (Exception e)
                {
                    Log("http: " + e.Message);
                }
            }
        }

        void TcpLoop()
        {
            while (m_running)
            {
                TcpClient client;
                try
                {
                    client = m_tcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    break;
                }
                // Each reply goes out as written (no Nagle wait for the client's acknowledgement).
                client.NoDelay = true;
                Log("tcp: client connected");
                GameSession session = new GameSession(this, client);
                lock (m_sessions)
                {
                    m_sessions.Add(session);
                }
                Thread t = new Thread(() =>
                {
                    session.Run();
                    lock (m_sessions)
                    {
                        m_sessions.Remove(session);
                    }
                });
                t.IsBackground = true;
                t.Start();
            }
        }
    }
}
