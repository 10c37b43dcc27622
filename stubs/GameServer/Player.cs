// Stand-in for the game's servers (not the real server): the one player record it keeps; each area's
// file (stubs/GameServer/<Area>.cs) adds the state its jobs need.
using System;

namespace GameServer
{
    public partial class Player
    {
        // Newbie-guide flags the client tests (CNewbieGuideManager.NEW_GUIDE_FLAG): all set means
        // recruit, first duplicate and guild-war guides are done, so login goes to the city map.
        public const int NewbieGuideAllDone = 1 | 4 | 8 | 16 | 32 | 64 | 128 | 1024;

        public string Account = "test";
        public long Id = 10001;
        public string Name = "StandIn";
        public int Level = 30;
        public int Exp = 12000;
        public int Face = 1;
        public int Money = 100000;
        public int Emoney = 30000;
        public int Vip = 0;
        public int Strength = 100;
        public int ProactivePoint = 100;
        public int MapId = 1000;            // CSocialData.DEFAULT_WORLD_MAP_ID
        public int NewbieGuideFlag = NewbieGuideAllDone;
        // "step;version,stepIndex": step 9999 is the client's "guide finished"; version 0 skips its
        // config-version reset.
        public string NewbieGuideProcess = "9999;0,99";
        public int CreateTime = UnixNow() - 86400;

        // The server's clock (Server.ClockShift): every time it sends and keeps.
        public static int UnixNow()
        {
            return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds + Server.ClockShift;
        }
    }
}
