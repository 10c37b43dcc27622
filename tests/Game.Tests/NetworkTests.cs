using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Network;
using Xunit;

// The receive side: frames written as NetSender writes them (u16 LE total length, u16 id, body,
// every byte XOR 0xA5) are cut by NetReader and handed to NetworkMgr.ProcessMsg on DispatchNetMsg.
public class NetworkTests
{
    // A connected pair on 127.0.0.1: the reader listens on the client end, the test writes the other.
    static void Connect(out TcpClient client, out TcpClient server)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        client = new TcpClient();
        client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
        server = listener.AcceptTcpClient();
        listener.Stop();
    }

    // MSG_LOGIN reply body: int dwPeerIP, byte ucType.
    static byte[] LoginFrame(byte ucType, int nLength = 9)
    {
        byte[] frame = { (byte)nLength, (byte)(nLength >> 8), 0xE9, 0x03, 0, 0, 0, 0, ucType };
        for (int i = 0; i < frame.Length; i++)
        {
            frame[i] ^= 0xA5;
        }
        return frame;
    }

    static List<string> Listen(params string[] events)
    {
        List<string> seen = new List<string>();
        foreach (string evt in events)
        {
            EventDispatcher.GameWorld.Regist(evt, objs => { seen.Add(evt); return null; });
        }
        return seen;
    }

    [Fact]
    public void LoginReplySentWithNetSenderReachesPlayerInfo()
    {
        TcpClient client, server;
        Connect(out client, out server);
        List<string> seen = Listen("loginSuccess");

        NetMsgBase msg = new NetMsgBase();
        msg.Init(1001);
        msg.WriteInt(0);
        msg.WriteByte(6);
        NetSender sender = new NetSender();
        sender.init(server.GetStream());
        sender.AddMessage(msg);
        sender.UpdateSend();

        NetReader reader = new NetReader();
        reader.init(client.GetStream());
        reader.UpdateRead();
        Assert.Empty(seen);
        reader.DispatchNetMsg();
        Assert.Equal("loginSuccess", Assert.Single(seen));
        client.Close();
        server.Close();
    }

    [Fact]
    public void FramesAreCutByTheirLength()
    {
        TcpClient client, server;
        Connect(out client, out server);
        List<string> seen = Listen("loginFailByWallow");
        NetworkStream output = server.GetStream();
        NetReader reader = new NetReader();
        reader.init(client.GetStream());

        // A frame split across two reads is handed on once whole.
        byte[] frame = LoginFrame(4);
        output.Write(frame, 0, 3);
        reader.UpdateRead();
        reader.DispatchNetMsg();
        Assert.Empty(seen);
        output.Write(frame, 3, frame.Length - 3);
        reader.UpdateRead();
        reader.DispatchNetMsg();
        Assert.Single(seen);

        // Two frames in one read are both handed on.
        byte[] two = new byte[frame.Length * 2];
        frame.CopyTo(two, 0);
        frame.CopyTo(two, frame.Length);
        output.Write(two, 0, two.Length);
        reader.UpdateRead();
        reader.DispatchNetMsg();
        Assert.Equal(3, seen.Count);

        // A length shorter than the header cannot be cut: the stream is dropped, frames after it too.
        byte[] bad = LoginFrame(4, 2);
        output.Write(bad, 0, bad.Length);
        output.Write(frame, 0, frame.Length);
        reader.UpdateRead();
        reader.UpdateRead();
        reader.DispatchNetMsg();
        Assert.Equal(3, seen.Count);
        client.Close();
        server.Close();
    }
}
