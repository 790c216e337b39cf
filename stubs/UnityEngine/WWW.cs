// Stand-in for UnityEngine's WWW and WWWForm (engine replacement; Unity is not available here).
// WWW does a real fetch through one shared HttpClient (honours http_proxy); file:// urls read the file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    public class WWW : IDone
    {
        static readonly HttpClient client = new HttpClient();
        internal static readonly List<WWW> inFlight = new List<WWW>();
        readonly double startedAt = World.realTime;
        readonly Stopwatch watch = Stopwatch.StartNew();
        readonly Task fetch;

        volatile bool done;
        string _error;
        byte[] _bytes;
        Texture2D _texture;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public WWW(string url)
        {
            inFlight.Add(this);
            fetch = Task.Run(() => Fetch(url)).ContinueWith(t =>
            {
                if (t.IsFaulted) _error = t.Exception.GetBaseException().Message;
                done = true;
            });
        }

        async Task Fetch(string url)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                _bytes = await File.ReadAllBytesAsync(new Uri(url).LocalPath);
                return;
            }
            using (HttpResponseMessage r = await client.GetAsync(url))
            {
                headers["STATUS"] = "HTTP/" + r.Version + " " + (int)r.StatusCode + " " + r.ReasonPhrase;
                foreach (var h in r.Headers) headers[h.Key] = string.Join(", ", h.Value);
                foreach (var h in r.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
                _bytes = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
        }

        // The host runs frames faster than real time; a fetch in flight holds the frame loop back
        // until it has had as much real time as game time has passed since it started, as on a device.
        internal static void Pace(double now)
        {
            foreach (WWW w in inFlight.ToArray())
            {
                double ahead = now - w.startedAt - w.watch.Elapsed.TotalSeconds;
                if (!w.done && ahead > 0) w.fetch.Wait(TimeSpan.FromSeconds(ahead));
                if (w.done) inFlight.Remove(w);
            }
        }

        // Like the engine, nothing is reported until the fetch has ended.
        public bool isDone { get { return done; } }
        public string error { get { return done ? _error : null; } }
        public byte[] bytes { get { return done && _bytes != null ? _bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Dictionary<string, string> responseHeaders
        {
            get { return done ? headers : new Dictionary<string, string>(); }
        }

        // A blank texture: images are not decoded here.
        public Texture2D texture
        {
            get
            {
                if (_texture == null) _texture = new Texture2D(2, 2, TextureFormat.RGB24, false);
                return _texture;
            }
        }

        public static string EscapeURL(string s)
        {
            return HttpUtility.UrlEncode(s, Encoding.UTF8);
        }
    }

    // Keeps a readable line per field (what FB.API logs); nothing posts it.
    public class WWWForm
    {
        internal readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(fieldName + "=" + value);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            fields.Add(fieldName + "=" + fileName + " (" + (contents == null ? 0 : contents.Length) + " bytes)");
        }
    }
}
