// Tests of the GameServer stand-in (stubs/GameServer, a stand-in for the game's servers, not the real
// server): a login through the client's own network classes reaches CPlayerInfoData.
// Pending: needs Network/ (NetClient, NetReader, NetworkMgr, NetMsgFactory, CMsgLogin), CData,
// CPlayerInfoData, CSDKInterface, CNewbieGuideManager and EventDispatcher in the build, and
// <ProjectReference Include="../../stubs/GameServer/GameServer.csproj" /> in Game.Tests.csproj.
using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class GameServerTests
{
    bool m_loginSuccess;

    object OnLoginSuccess(params object[] objs)
    {
        m_loginSuccess = true;
        return null;
    }

    [Fact]
    public void LoginThroughClientClassesReachesPlayerInfo()
    {
        GameServer.Server server = new GameServer.Server();
        server.Start(9520);
        EventDispatcher.GameWorld.Regist("loginSuccess", OnLoginSuccess);
        try
        {
            // The managers SetPlayerInfo / LoginServerSuccess call, as the scene holds them. No
            // server is listed in CSDKInterface, so the connect callback sends no login of its own.
            new GameObject("SDKInterface").AddComponent<CSDKInterface>();
            new GameObject("NewbieGuideManager").AddComponent<CNewbieGuideManager>();

            Network.NetworkMgr.singleton.ConnectServer("127.0.0.1", server.TcpPort);
            Network.CMsgLogin login = new Network.CMsgLogin();
            bool sent = false;
            DateTime until = DateTime.Now.AddSeconds(10);
            while (!m_loginSuccess && DateTime.Now < until)
            {
                Network.NetworkMgr.singleton.ProcessClient();
                if (!sent && Network.NetworkMgr.singleton.IsConnect())
                {
                    login.Create(0, 0, "platform=0&serverId=1&account=" + server.Player.Account + "&check=1");
                    Network.NetworkMgr.singleton.SendMsg(login);
                    sent = true;
                }
                Thread.Sleep(20);
            }

            Assert.True(m_loginSuccess);
            Assert.Equal(server.Player.Id, CData.playerInfo.nAccountID);
            Assert.Equal(server.Player.Name, CData.playerInfo.strPlayerName);
            Assert.Equal(server.Player.MapId, CData.playerInfo.nMapID);
        }
        finally
        {
            EventDispatcher.GameWorld.UnRegist("loginSuccess", OnLoginSuccess);
            Network.NetworkMgr.singleton.Release();
            server.Stop();
        }
    }
}
