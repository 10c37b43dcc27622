// Stand-in for Unity's UnityEngine.WWW (not the engine): fetches a URL in the background and is
// waited on by "yield return www" (it keeps the coroutine waiting until isDone).
//   file://<path>                      reads the local file
//   jar:file://<dataPath>!/assets/<p>  reads <dataPath>/assets/<p> (the APK's assets as a folder)
//   http://127.0.0.1 or localhost      GET, or POST with a WWWForm, through HttpWebRequest
// Other hosts are refused with an error (runs and tests stay on this machine).
// The game's art is not written here: a jar:file:// URL naming a missing art file (an asset
// bundle .assetbundle/.gui/.uie, or a .png/.jpg image) reads as an empty file, whose
// assetBundle/texture are blank placeholders. Any other missing file is an error.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly string requestUrl;
        private readonly int madeAt = Time.frameCount;
        private volatile bool done;
        private byte[] data;
        private string errorText;
        private HttpWebRequest request;
        private Texture2D textureMade;
        private AssetBundle bundleMade;
        // Fetches begun and not yet done, in all (StandIn.Host.FetchesInFlight).
        private static int inFlight;

        internal static int InFlight { get { return Volatile.Read(ref inFlight); } }

        public WWW(string url) : this(url, (byte[])null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null)
        {
        }

        private WWW(string url, byte[] postData)
        {
            requestUrl = url ?? string.Empty;
            Interlocked.Increment(ref inFlight);
            ThreadPool.QueueUserWorkItem(_ => Fetch(postData));
        }

        // Done from the frame after the one it began in, as a player reports a fetch (the stand-in's player
        // lets no frame begin while a fetch is under way: StandIn.Host.FetchesInFlight).
        public bool isDone { get { return done && Time.frameCount > madeAt; } }

        // Undoes URL escaping (%XX as UTF-8, '+' as a space).
        public static string UnEscapeURL(string s)
        {
            return WebUtility.UrlDecode(s);
        }

        public override bool keepWaiting { get { return !isDone; } }

        // null when the fetch worked, else what went wrong.
        public string error { get { return done ? errorText : null; } }

        public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        // A blank texture of the image's size (PNG header) or 8 x 8; null when the fetch failed.
        public Texture2D texture
        {
            get
            {
                if (!done || errorText != null) return null;
                if (textureMade == null)
                {
                    int w = 8, h = 8;
                    byte[] b = bytes;
                    if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                    {
                        w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                        h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                    }
                    textureMade = new Texture2D(w, h);
                    textureMade.name = Path.GetFileNameWithoutExtension(LocalName());
                }
                return textureMade;
            }
        }

        // The bundle at this URL, whose assets are blank placeholders; null when the fetch failed.
        public AssetBundle assetBundle
        {
            get
            {
                if (!done || errorText != null) return null;
                if (bundleMade == null)
                    bundleMade = new AssetBundle(LocalName());
                return bundleMade;
            }
        }

        public void Dispose()
        {
            HttpWebRequest r = request;
            if (r != null && !done)
                r.Abort();
        }

        private string LocalName()
        {
            string path = requestUrl;
            int q = path.IndexOf('?');
            return q >= 0 ? path.Substring(0, q) : path;
        }

        private void Fetch(byte[] postData)
        {
            try
            {
                string file = ToLocalPath(requestUrl);
                if (file != null)
                {
                    if (File.Exists(file))
                        data = File.ReadAllBytes(file);
                    else if (IsUnwrittenArt(requestUrl, file))
                        data = new byte[0];
                    else
                        errorText = "Couldn't open file " + file;
                }
                else if (requestUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                      || requestUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    FetchHttp(postData);
                }
                else
                {
                    errorText = "<url> malformed";
                }
            }
            catch (Exception e)
            {
                errorText = e.Message;
            }
            finally
            {
                if (errorText != null)
                    data = null;
                done = true;
                Interlocked.Decrement(ref inFlight);
            }
        }

        // The local file a file:// or jar:file:// URL names, or null for other URLs.
        internal static string ToLocalPath(string url)
        {
            if (url.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))
            {
                string rest = url.Substring("jar:file://".Length);
                int bang = rest.IndexOf("!/", StringComparison.Ordinal);
                if (bang < 0) return rest;
                return Path.Combine(rest.Substring(0, bang), rest.Substring(bang + 2));
            }
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                return Uri.UnescapeDataString(url.Substring("file://".Length));
            return null;
        }

        private static readonly string[] artExtensions = { ".assetbundle", ".gui", ".uie", ".png", ".jpg" };

        private static bool IsUnwrittenArt(string url, string file)
        {
            if (!url.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))
                return false;
            return Array.IndexOf(artExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0;
        }

        private void FetchHttp(byte[] postData)
        {
            Uri uri = new Uri(requestUrl);
            if (uri.Host != "127.0.0.1" && !uri.IsLoopback)
            {
                errorText = "Cannot connect to destination host " + uri.Host + " (the stand-in reaches only 127.0.0.1)";
                return;
            }

            request = (HttpWebRequest)WebRequest.Create(uri);
            request.Proxy = null;
            if (postData != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = postData.Length;
                using (Stream body = request.GetRequestStream())
                    body.Write(postData, 0, postData.Length);
            }

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    data = ReadAll(response);
            }
            catch (WebException e)
            {
                HttpWebResponse response = e.Response as HttpWebResponse;
                if (response == null)
                    throw;
                using (response)
                    errorText = (int)response.StatusCode + " " + response.StatusDescription;
            }
        }

        private static byte[] ReadAll(WebResponse response)
        {
            using (Stream s = response.GetResponseStream())
            using (MemoryStream m = new MemoryStream())
            {
                s.CopyTo(m);
                return m.ToArray();
            }
        }
    }
}
