// Stand-in for the game's servers (not the real server): the HTTP files the login screen fetches.
// Paths (string.csv keys pointing at them, host keys = "http://127.0.0.1:<port>/"):
//   /serverlist.xml        serverURLHostNormal (or serverURLHostLocal) + serverURLPath
//   /serverconfig.txt      serverURLHostNormal + serverConfigPath
//   /notice.xml            serverURLHostNormal + noticeURLPath
//   /res/MaxResVersion.txt updateURLHostPermanent + resUpdateURLPath ("res/")
//   /report/...            reportURLHostNormal + a fight report's path (Server.FightReport)
using System;
using System.Net;
using System.Text;

namespace GameServer
{
    public class HttpSite
    {
        private readonly Server m_server;

        public HttpSite(Server server)
        {
            m_server = server;
        }

        /// <summary>The body for a request path (query string removed), or null for 404.</summary>
        public string Answer(string path)
        {
            // Hosts and paths are joined by plain concatenation in the client, so doubled slashes
            // are tolerated.
            while (path.Contains("//"))
            {
                path = path.Replace("//", "/");
            }
            switch (path)
            {
                case "/serverlist.xml":
                    return ServerListXml();
                case "/serverconfig.txt":
                    // "key,value" lines read by CVersionManager.LoadBriefConfig: no update pictures,
                    // no ResUpdatePath (the client keeps its resUpdateURLPath).
                    return "Total,0\nResTotal,0\n";
                case "/notice.xml":
                    return NoticeXml();
                case "/res/MaxResVersion.txt":
                    // "appVersion,maxResVersion": 0 is never above the client's own resource version,
                    // so the version check finds nothing to update.
                    return "0,0";
                default:
                    return path.StartsWith("/report/") ? m_server.FightReport(path.Substring("/report/".Length)) : null;
            }
        }

        // Read by UserLoginPanel.OnLoadServerList: root > Setting > Servers > Server fields,
        // Version1..4 (empty: no forced or review version), WhiteList, ServerTime, channel.
        string ServerListXml()
        {
            string now = Server.Now.ToString("yyyy-MM-dd HH:mm:ss");
            StringBuilder sb = new StringBuilder();
            sb.Append("<ServerList>\n<Setting>\n<Servers>\n");
            // Two servers of the one game server, the first new and recommended.
            for (int id = 1; id <= 2; id++)
            {
                sb.Append("<Server>\n");
                sb.Append("<ID>").Append(id).Append("</ID>\n");
                sb.Append("<Name>Stand-in ").Append(id).Append("</Name>\n");
                sb.Append("<IP>127.0.0.1</IP>\n");
                sb.Append("<Port>").Append(m_server.TcpPort).Append("</Port>\n");
                sb.Append("<OpenDate>2020-01-01 00:00:00</OpenDate>\n");
                sb.Append("<PubDate>2020-01-01 00:00:00</PubDate>\n");
                sb.Append("<IsNew>").Append(id == 1 ? 1 : 0).Append("</IsNew>\n");
                sb.Append("<IsRecommend>").Append(id == 1 ? 1 : 0).Append("</IsRecommend>\n");
                sb.Append("<State>").Append(id == m_server.ClosedServer ? 4 : 1).Append("</State>\n");
                sb.Append("</Server>\n");
            }
            sb.Append("</Servers>\n");
            sb.Append("<Version1></Version1>\n<Version2></Version2>\n<Version3></Version3>\n<Version4></Version4>\n");
            sb.Append("<WhiteList></WhiteList>\n");
            sb.Append("<ServerTime>").Append(now).Append("</ServerTime>\n");
            sb.Append("<channel></channel>\n");
            sb.Append("</Setting>\n</ServerList>\n");
            return sb.ToString();
        }

        // Read by UserLoginPanelSubNotice: a root with at least two children, "body" holding pages
        // of title + URL-encoded content.
        static string NoticeXml()
        {
            return "<notice>\n<head><title>Notice</title></head>\n<body>\n<page><title>Notice</title><content>"
                + Uri.EscapeDataString("Stand-in server on 127.0.0.1.")
                + "</content></page>\n</body>\n</notice>\n";
        }

        public void Serve(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            string body = Answer(path);
            HttpListenerResponse resp = ctx.Response;
            try
            {
                if (body == null)
                {
                    m_server.Log("http: " + path + " not found");
                    resp.StatusCode = 404;
                    body = "not found";
                }
                else
                {
                    m_server.Log("http: " + path);
                    resp.StatusCode = 200;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                resp.ContentType = "text/plain; charset=utf-8";
                resp.ContentLength64 = bytes.Length;
                resp.OutputStream.Write(bytes, 0, bytes.Length);
            }
            finally
            {
                resp.Close();
            }
        }
    }
}
