// Stand-in for the game's servers (not the real server): the start command.
//   GameServer [--port P] [--tcp-port T] [--account NAME] [--clock HH:MM]
// Settings may also come from STANDIN_SERVERPORT, STANDIN_TCPPORT, STANDIN_ACCOUNT and STANDIN_CLOCK;
// the command line wins. Defaults: HTTP port 9500, TCP port = HTTP port + 1, account "test", the
// clock reading the real time of day at the start.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = EnvInt("STANDIN_SERVERPORT", 9500);
            int tcpPort = EnvInt("STANDIN_TCPPORT", 0);
            string account = Environment.GetEnvironmentVariable("STANDIN_ACCOUNT");
            string clock = Environment.GetEnvironmentVariable("STANDIN_CLOCK");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
                else if (args[i] == "--tcp-port")
                    tcpPort = int.Parse(args[i + 1]);
                else if (args[i] == "--account")
                    account = args[i + 1];
                else if (args[i] == "--clock")
                    clock = args[i + 1];
                else
                {
                    Console.Error.WriteLine("usage: GameServer [--port P] [--tcp-port T] [--account NAME] [--clock HH:MM]");
                    return 2;
                }
            }

            Server.SetClock(clock);
            Server server = new Server();
            if (!string.IsNullOrEmpty(account))
            {
                server.Player.Account = account;
            }
            server.Start(port, tcpPort > 0 ? tcpPort : port + 1);

            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.WaitOne();
            server.Stop();
            return 0;
        }

        static int EnvInt(string name, int fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            int n;
            return (!string.IsNullOrEmpty(v) && int.TryParse(v, out n)) ? n : fallback;
        }
    }
}
