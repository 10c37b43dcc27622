// Stand-in for the Unity player (not the engine): does the player's part and no more. It builds the
// first scene, LoginScene (one object with the LoginScene script, whose inspector fields name the
// manager prefabs), runs frames with UnityEngine.StandIn.Host until the game quits or the given
// frames/seconds have passed, and prints the log. The GameServer stand-in runs beside it. A map
// scene (map.csv) holds only its camera and flat ground; the loading scene is empty: the game's code builds the rest.
// With an account it logs in as a user would (account field, notice, login button) into the city;
// with a script it then plays the user's taps (Script.cs). The log names each panel shown and hidden.
// Start: dotnet run --project stubs/Player -- [options]  (the SDK runs "mono Player.exe" for net48)
//   Player [--data DIR] [--persistent DIR] [--port N] [--no-server] [--account NAME]
//          [--platform N] [--frames N] [--seconds S] [--speed N] [--script FILE] [--clock HH:MM]
// Each option is a setting (UnityEngine.StandIn.Settings; also STANDIN_<NAME> in the environment):
//   --data DataPath              the app's folder; its files are DIR/assets/... (default <exe dir>/Data;
//                                a run on a port its string.csv does not name reads a copy, DIR-<port>)
//   --persistent PersistentDataPath   the app's own storage (default <exe dir>/Persistent-<port>)
//   --port ServerPort            the GameServer's HTTP port (TCP: N+1), where string.csv's URLs point (9500)
//   --no-server Server=off       don't start the GameServer stand-in
//   --account Account            typed into the base platform's account field when it waits, then logs in ("test"; "" = none)
//   --platform GetPlatform       the Android bridge's platform answer (9999: the base platform)
//   --frames Frames / --seconds Seconds   how long to run (300 frames at 30 a second; seconds 0 = no limit;
//                                with a script, until its last step and a few frames after it)
//   --speed Speed                frames run N times faster than real time, at real time while the game
//                                talks with the GameServer (1; the tests run at 5); a frame begins only once
//                                what the game awaits has come (InFlight, up to 5 s), and the GameServer
//                                answers between frames (its Turn): a slow machine shows the game the same frames
//   --script Script              the steps run once the city is up, or a talk waits for a tap before it (a
//                                new account's prologue; at once with --account ""); a step
//                                that finds no object makes the exit code 1
//   --clock Clock                the time of day the GameServer's clock reads at its start (the real time)
//   (setting only) Views         the prefab views' folder (default <exe dir>/Views, copied from Views/ at build)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;

namespace Player
{
    public static class Program
    {
        // LoginScene's inspector fields and the prefab each names, with the class the prefab carries.
        static readonly string[,] Managers =
        {
            { "objGameApp", "GameApp", "CGameApp" },
            { "objUIManager", "UIManager", "CUIManager" },
            { "objSoundManager", "SoundManager", "CSoundManager" },
            { "objMovieManager", "MovieManager", "CMovieManager" },
            { "objLoadingManager", "LoadingManager", "CLoadingManager" },
            { "objResManager", "ResManager", "CResManager" },
            { "objNewbieGuideManager", "NewbieGuideManager", "CNewbieGuideManager" },
            { "objSDKInterface", "SDKInterface", "CSDKInterface" },
        };

        // Registered UI panel names (CUIRegister) whose prefab holds a class of another name.
        static readonly string[,] PanelClasses =
        {
            { "CommonHelpPanel", "CommHelpPanel" },
            { "CommonClearCDTimePanel", "CommClearCDTimePanel" },
            { "CommonCostPanel", "CommCostPanel" },
            { "UICommBuyPanel", "CommBuyTimesPanel" },
            { "UICommTalkDialogPanel", "CommonTalkDialogPanel" },
            { "UIItemExchangePanel", "ItemExchangePanel" },
            { "UIDuplicateInfoPanel", "DuplicateInfoPanel" },
            { "SignDaysPanel", "SignDayPanel" },
            { "BossDamageListPanel", "BossDamageRankPanel" },
            { "EquipDownStarTipPanel", "EquipDownStarPanel" },
            { "RechangePanel", "RechargePanel" },
            { "FightHUDMainPanel", "FightHudMainPanel" },
        };

        // Panels whose opening the log reports: the login screen, and the city's HUD and avatar.
        static readonly string[,] Panels =
        {
            { "UserLoginPanel", "login panel" },
            { "MainHUDMainPanel", "MainHUDMainPanel" },
            { "RoleAvatarPanel", "RoleAvatarPanel" },
        };

        // Config tables (Config.zip's CSV files) whose loading the log reports.
        static readonly KeyValuePair<string, Func<bool>>[] Configs =
        {
            new KeyValuePair<string, Func<bool>>("string.csv", SingletonConfig<CStringConfig>.IsLoadConfig),
            new KeyValuePair<string, Func<bool>>("config.csv", SingletonConfig<CConfigConfig>.IsLoadConfig),
            new KeyValuePair<string, Func<bool>>("stage_config.csv", SingletonConfig<CStageConfigConfig>.IsLoadConfig),
            new KeyValuePair<string, Func<bool>>("map.csv", SingletonConfig<CMapConfig>.IsLoadConfig),
        };

        static readonly Dictionary<string, string> Options = new Dictionary<string, string>
        {
            { "--data", "DataPath" }, { "--persistent", "PersistentDataPath" }, { "--port", "ServerPort" },
            { "--account", "Account" }, { "--platform", "GetPlatform" }, { "--frames", "Frames" }, { "--seconds", "Seconds" }, { "--speed", "Speed" },
            { "--script", "Script" }, { "--clock", "Clock" },
        };

        static GameServer.Server server;
        // The GameServer stand-in Build started (null when off): a test may make its world act.
        public static GameServer.Server Server { get { return server; } }
        static Type loginScene;
        static float lastTap = -10f;
        static bool unpacked;
        static readonly HashSet<string> panelsUp = new HashSet<string>(), configsLoaded = new HashSet<string>();
        static int loginStep;
        static Stopwatch clock = Stopwatch.StartNew();
        static double due;
        static double speed = 1;
        // How long a frame waits at most for what the game awaits (InFlight).
        const int HoldMilliseconds = 5000;
        // The game's link (Network.NetClient) keeps its socket and its send thread's queues to itself.
        const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic;
        static readonly FieldInfo linkSocket = typeof(Network.NetClient).GetField("m_client", Own), linkSender = typeof(Network.NetClient).GetField("m_sender", Own),
            sendQueue = typeof(Network.NetSender).GetField("m_sendMessageList", Own), sending = typeof(Network.NetSender).GetField("m_tempSendMessageList", Own);

        public static int Main(string[] args)
        {
            try
            {
                Build(args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[Player] " + e.Message);
                return 2;
            }
            string script = Settings.Get("Script", "");
            Run(int.Parse(Settings.Get("Frames", script.Length > 0 ? "100000" : "300")), float.Parse(Settings.Get("Seconds", "0"), System.Globalization.CultureInfo.InvariantCulture),
                script.Length > 0 ? File.ReadAllLines(script) : null);
            Stop();
            // The player ends the process, with the game's threads (its network receive thread) in it.
            int code = Script.Failures > 0 ? 1 : 0;
            Environment.Exit(code);
            return code;
        }

        // Stops the GameServer stand-in that Build started, if any.
        public static void Stop()
        {
            if (server != null)
                server.Stop();
            server = null;
        }

        // The link drops: the GameServer stand-in closes the game's connection from its side.
        public static void DropLink()
        {
            if (server != null)
                server.DropClients();
        }

        // Takes the settings, starts the GameServer stand-in and loads the scene "LoginScene".
        public static void Build(params string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--no-server")
                    Settings.Values["Server"] = "off";
                else if (Options.ContainsKey(args[i]) && i + 1 < args.Length)
                    Settings.Values[Options[args[i]]] = args[++i];
                else
                    throw new ArgumentException("unknown option " + args[i] + "; usage: Player [--data DIR] [--persistent DIR] [--port N] [--no-server] [--account NAME] [--platform N] [--frames N] [--seconds S] [--speed N] [--script FILE] [--clock HH:MM]");
            }
            string exeDir = AppDomain.CurrentDomain.BaseDirectory;
            int port = int.Parse(Set("ServerPort", "9500"));
            Set("DataPath", Path.Combine(exeDir, "Data"));
            Set("PersistentDataPath", Path.Combine(exeDir, "Persistent-" + port));
            Set("GetPlatform", "9999");
            Host.ViewFolder = Set("Views", Path.Combine(exeDir, "Views"));
            speed = double.Parse(Set("Speed", "1"), System.Globalization.CultureInfo.InvariantCulture);

            for (int i = 0; i < Managers.GetLength(0); i++)
                Host.PrefabClassNames[Managers[i, 1]] = Managers[i, 2];
            for (int i = 0; i < PanelClasses.GetLength(0); i++)
                Host.PrefabClassNames[PanelClasses[i, 0]] = PanelClasses[i, 1];
            // A panel prefab's root holds a UIPanel, the UIRect its scripts ask for.
            Host.PlaceholderComponents[typeof(UIRect)] = typeof(UIPanel);
            loginScene = System.Reflection.Assembly.Load("Assembly-CSharp").GetType("LoginScene");
            var missing = new List<string>();
            if (loginScene == null)
                missing.Add("LoginScene");
            for (int i = 0; i < Managers.GetLength(0); i++)
                if (Host.PlaceholderPrefab(Managers[i, 1]).GetComponent(Managers[i, 2]) == null)
                    missing.Add(Managers[i, 2]);
            if (missing.Count > 0)
                throw new InvalidOperationException("not in the build (src/Game.csproj): " + string.Join(", ", missing.ToArray()));

            // The app's data is read as built; a run on a port that its string.csv does not name reads a
            // copy of its own (DIR-<port>), so that a Player beside it on another port keeps its own.
            if (PointAtPort(Path.Combine(Application.dataPath, "assets/Config/Config.zip"), port, false))
            {
                string copy = Application.dataPath.TrimEnd('/', '\\') + "-" + port;
                CopyFolder(Application.dataPath, copy);
                Settings.Values["DataPath"] = copy;
                PointAtPort(Path.Combine(copy, "assets/Config/Config.zip"), port, true);
            }
            Log("data " + Application.dataPath + ", persistent data " + Application.persistentDataPath);
            PointAtPort(Path.Combine(Application.persistentDataPath, "Version/Config/Config.zip"), port, true);
            if (Settings.Get("Server", "on") != "off")
            {
                GameServer.Server.SetClock(Settings.Get("Clock", ""));
                server = new GameServer.Server();
                server.Start(port);
            }
            Host.RegisterScene("LoginScene", BuildLoginScene);
            foreach (string mapScene in MapScenes(Path.Combine(Application.dataPath, "assets/Config/Config.zip")))
                Host.RegisterScene(mapScene, BuildMapScene);
            Host.LoadScene("LoginScene");

            var awake = new List<string>();
            foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
                awake.Add(mb.gameObject.name + " (" + mb.GetType().Name + ")");
            Log("awake: " + string.Join(", ", awake.ToArray()));
        }

        // The scene's one object: LoginScene, its fields set before its Awake, as the scene file holds them.
        static void BuildLoginScene()
        {
            var prefabs = new GameObject[Managers.GetLength(0)];
            for (int i = 0; i < prefabs.Length; i++)
                prefabs[i] = Host.PlaceholderPrefab(Managers[i, 1]);
            Component gameApp = prefabs[0].GetComponent("CGameApp");
            string version = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Version.txt"));
            gameApp.GetType().GetField("assetVersion").SetValue(gameApp, new TextAsset(version) { name = "Version" });
            if (prefabs[2].GetComponents<AudioSource>().Length == 0)
                prefabs[2].AddComponent<AudioSource>();
            // UI/UIRoot's "Camera" child is the UI's camera: a Camera with NGUI's UICamera, orthographic,
            // seeing one UI unit as one screen pixel (UIRoot's pixelSizeAdjustment 1).
            GameObject uiCamera = ((GameObject)Resources.Load("UI/UIRoot")).transform.Find("Camera").gameObject;
            if (uiCamera.GetComponents<UICamera>().Length == 0)
            {
                Camera camera = uiCamera.AddComponent<Camera>();
                camera.orthographic = true;
                camera.orthographicSize = Screen.height * 0.5f;
                uiCamera.AddComponent<UICamera>();
            }

            var scene = new GameObject("LoginScene");
            scene.SetActive(false);
            Component script = scene.AddComponent(loginScene);
            for (int i = 0; i < prefabs.Length; i++)
                loginScene.GetField(Managers[i, 0]).SetValue(script, prefabs[i]);
            scene.SetActive(true);
        }

        // A map scene (map.csv's scene column, loaded by its number) holds the map's art, which is not
        // written, its camera, which the game's own code (CSocialStage) finds by its tag, and its
        // ground: one flat collider named as the stage's raycast tells ground from outside
        // (CSocialCamera.CAMERA_RAY_CAST_HIT_GROUND), at height 0 and wide enough for the map. The
        // model the stage puts on each role to be tapped (CFightPath's role collider) is a box.
        static void BuildMapScene()
        {
            new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
            new GameObject(CSocialCamera.CAMERA_RAY_CAST_HIT_GROUND).AddComponent<BoxCollider>().size = new Vector3(1000f, 0f, 1000f);
            GameObject roleCollider = (GameObject)Resources.Load(CFightPath.GetAssetsResourcesRoleColliderPath());
            if (roleCollider.GetComponents<BoxCollider>().Length == 0)
                roleCollider.AddComponent<BoxCollider>();
        }

        static List<string> MapScenes(string zipPath)
        {
            var scenes = new List<string>();
            if (!File.Exists(zipPath))
                return scenes;
            using (var zip = new ZipArchive(File.OpenRead(zipPath)))
            {
                ZipArchiveEntry entry = zip.GetEntry("map.csv");
                if (entry == null)
                    return scenes;
                using (var reader = new StreamReader(entry.Open(), Encoding.GetEncoding("gb18030")))
                {
                    int column = Array.IndexOf(reader.ReadLine().Split(','), "scene");
                    for (string line = reader.ReadLine(); line != null && column >= 0; line = reader.ReadLine())
                    {
                        string[] cells = line.Split(',');
                        if (cells.Length > column && cells[column].Length > 0 && !scenes.Contains(cells[column]))
                            scenes.Add(cells[column]);
                    }
                }
            }
            return scenes;
        }

        // Runs frames, paced at Host.DefaultDeltaTime (over the speed), until the count, the seconds or the game's quit;
        // with script lines, runs them once the city is up, or a talk waits for the user's tap before it (a new
        // account's prologue; at once with no account), then a few frames.
        public static void Run(int frames, float seconds, string[] script = null)
        {
            clock = Stopwatch.StartNew();
            due = 0;
            Script.Frame = Frame;
            int start = Time.frameCount;
            while (Time.frameCount - start < frames && !Host.QuitRequested && (seconds <= 0 || clock.Elapsed.TotalSeconds < seconds))
            {
                Frame();
                if (script != null && (string.IsNullOrEmpty(Settings.Get("Account", "test")) || InCity() || CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.UICommTalkDialogPanel)))
                {
                    Script.Run(script);
                    script = null;
                    frames = Math.Min(frames, Time.frameCount - start + Script.SettleFrames);
                }
            }
            Log("stopped after " + (Time.frameCount - start) + " frames, " + clock.Elapsed.TotalSeconds.ToString("0.0") + " s" + (Host.QuitRequested ? " (the game quit)" : ""));
        }

        /// <summary>The city is up: its HUD and avatar panels shown.</summary>
        public static bool InCity()
        {
            return panelsUp.Contains("MainHUDMainPanel") && panelsUp.Contains("RoleAvatarPanel");
        }

        // One frame, paced at Host.DefaultDeltaTime, with the log's watch and the login's taps.
        static void Frame()
        {
            // What the game awaits comes before its next frame, however long the machine takes to bring it, and
            // the GameServer answers between frames (its Turn): the game sees it at the same frame on any machine.
            for (long held = clock.ElapsedMilliseconds; InFlight() && clock.ElapsedMilliseconds - held < HoldMilliseconds; )
                Thread.Sleep(1);
            lock ((object)server?.Turn ?? clock)
                Host.Step();
            if (Time.frameCount == 1)
                Log("first frame: Start sent");
            Watch(Settings.Get("Account", "test"));
            Script.WatchPanels();
            // At the speed, but at real time while the game talks with its server (traffic in the last 0.1 s).
            bool talking = server != null && DateTime.UtcNow.Ticks - server.LastTraffic < TimeSpan.TicksPerSecond / 10;
            // A frame late (a slow frame, a pause between steps) is not made up by the next ones.
            due = Math.Max(due, clock.ElapsedMilliseconds) + Host.DefaultDeltaTime * 1000 / (talking ? 1 : speed);
            int wait = (int)(due - clock.ElapsedMilliseconds);
            if (wait > 0)
                Thread.Sleep(wait);
        }

        // Whether the game still awaits what it asked of its files or its server: a fetch (WWW) under way, its link
        // connecting, a message its send thread or its socket has not yet sent, one the GameServer has not yet
        // answered, or an answer its receive thread has not yet taken. Looked at in the order they pass, so that
        // nothing moves on unseen between two looks.
        static bool InFlight()
        {
            if (Host.FetchesInFlight > 0)
                return true;
            Network.NetClient link = Network.NetworkMgr.singleton.getClient();
            if (link == null || !link.IsConnect())
                return link != null && link.IsConnecting();
            object sender = linkSender.GetValue(link);
            Socket socket = ((TcpClient)linkSocket.GetValue(link))?.Client;
            try
            {
                return ((System.Collections.ICollection)sendQueue.GetValue(sender)).Count > 0 || ((System.Collections.ICollection)sending.GetValue(sender)).Count > 0
                    || socket != null && Unsent(socket) > 0 || server != null && !server.Idle || socket != null && socket.Available > 0;
            }
            catch (Exception e) when (e is ObjectDisposedException || e is SocketException)
            {
                return false;
            }
        }

        // Bytes written to the socket and not yet sent (Linux's SIOCOUTQNSD): TCP holds a small message back
        // while the one before it waits for the server's delayed acknowledgement (Nagle's algorithm, some 40 ms).
        static int Unsent(Socket socket)
        {
            byte[] count = new byte[4];
            socket.IOControl(0x894B, count, count);
            return BitConverter.ToInt32(count, 0);
        }

        // Reports what the log alone does not show, and plays the user's part on the login panel once
        // it waits (no loading or unpacking shown): types the account into the base platform's field
        // and taps its button, closes the notice that follows the version check, then taps the main
        // panel's login button; each step again after 2 s if the game was not yet ready for it.
        static void Watch(string account)
        {
            if (!unpacked && File.Exists(Path.Combine(Application.persistentDataPath, "Version/DecompressFile.ver")))
            {
                unpacked = true;
                Log("the app's files are unpacked in " + Path.Combine(Application.persistentDataPath, "Version"));
            }
            foreach (KeyValuePair<string, Func<bool>> config in Configs)
            {
                if (!configsLoaded.Contains(config.Key) && config.Value())
                {
                    configsLoaded.Add(config.Key);
                    Log("config " + config.Key + " loaded (frame " + Time.frameCount + ")");
                }
            }
            for (int i = 0; i < Panels.GetLength(0); i++)
            {
                // Shown: active and at the origin (CUIManager parks a loaded panel it hides far off).
                if (panelsUp.Contains(Panels[i, 0]))
                    continue;
                GameObject panel = GameObject.Find(Panels[i, 0]) ?? GameObject.Find(Panels[i, 0] + "(Clone)");
                if (panel != null && panel.transform.localPosition == Vector3.zero)
                {
                    panelsUp.Add(Panels[i, 0]);
                    Log(Panels[i, 1] + " up (frame " + Time.frameCount + ")");
                }
            }
            // The login is the Player's once; after the city is up, the script's steps are the user's.
            if (string.IsNullOrEmpty(account) || InCity() || Time.time - lastTap < 2f
                || GameObject.Find("UserLoginPanel/LoadingPanel") != null || GameObject.Find("UserLoginPanel/DecompressFilePanel") != null)
                return;
            GameObject accountPanel = GameObject.Find("UserLoginPanel/AccountPanel");
            GameObject notice = GameObject.Find("UserLoginPanel/NoticePanel/sprMask");
            GameObject enter = GameObject.Find("UserLoginPanel/MainPanel/BottomWidget/BtnLogin");
            if (accountPanel != null)
            {
                accountPanel.transform.Find("Input/UserNameInput").GetComponent<UIInput>().value = account;
                Tap(accountPanel.transform.Find("BtnLogin").gameObject, "account '" + account + "' entered");
                loginStep = 1;
            }
            else if (loginStep == 1 && notice != null)
            {
                Tap(notice, "notice closed");
                loginStep = 2;
            }
            else if (loginStep == 2 && enter != null)
                Tap(enter, "login pressed");
        }

        static void Tap(GameObject button, string what)
        {
            lastTap = Time.time;
            button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Log(what);
        }

        // string.csv's URLs name the GameServer's port: whether they name another one in the zip, and
        // when WRITE, point them at the chosen one (entries are gb18030 text, as the game reads them).
        static bool PointAtPort(string zipPath, int port, bool write)
        {
            if (!File.Exists(zipPath))
                return false;
            Encoding gb18030 = Encoding.GetEncoding("gb18030");
            using (var zip = new ZipArchive(File.Open(zipPath, FileMode.Open, write ? FileAccess.ReadWrite : FileAccess.Read, FileShare.Read), write ? ZipArchiveMode.Update : ZipArchiveMode.Read))
            {
                ZipArchiveEntry entry = zip.GetEntry("string.csv");
                if (entry == null)
                    return false;
                string text;
                using (var reader = new StreamReader(entry.Open(), gb18030))
                    text = reader.ReadToEnd();
                string pointed = Regex.Replace(text, @"//127\.0\.0\.1:\d+/", "//127.0.0.1:" + port + "/");
                if (pointed == text || !write)
                    return pointed != text;
                entry.Delete();
                using (var writer = new StreamWriter(zip.CreateEntry("string.csv").Open(), gb18030))
                    writer.Write(pointed);
                Log("string.csv in " + zipPath + " now points at port " + port);
                return true;
            }
        }

        static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            foreach (string folder in Directory.GetDirectories(from))
                CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
        }

        // The setting as given (option, environment), else the default; kept in Settings.Values.
        static string Set(string name, string defaultValue)
        {
            return Settings.Values[name] = Settings.Get(name, defaultValue);
        }

        static void Log(string line)
        {
            Console.WriteLine("[Player] " + line);
        }
    }
}
