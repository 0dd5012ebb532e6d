// Stand-in for UnityEngine.WWW (a real HTTP GET through HttpClient, or a file:// read) and
// UnityEngine.Caching. Env WWW_REDIRECT ("host=host:port;*=host:port") points the fixed
// addresses named in src at this machine before the request is made.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A download started in the constructor; a coroutine that yields it resumes when it ends.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<byte[]> task;
        readonly string mUrl;
        string mError;

        public WWW(string url)
        {
            mUrl = url;
            task = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Task.FromResult(ReadFile(url)) : Get(Redirect(url));
        }

        byte[] ReadFile(string url)
        {
            try { return File.ReadAllBytes(new Uri(url).LocalPath); }
            catch (Exception e) { mError = e.Message; return new byte[0]; }
        }

        async Task<byte[]> Get(string url)
        {
            try
            {
                using (HttpResponseMessage r = await http.GetAsync(url).ConfigureAwait(false))
                {
                    if (!r.IsSuccessStatusCode) mError = (int)r.StatusCode + " " + r.ReasonPhrase;
                    return await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                }
            }
            catch (Exception e) { mError = e.Message; return new byte[0]; }
        }

        /// <summary>Applies WWW_REDIRECT to the URL's authority (host or host:port; "*" matches any host).</summary>
        static string Redirect(string url)
        {
            string map = Environment.GetEnvironmentVariable("WWW_REDIRECT");
            Uri u;
            if (string.IsNullOrEmpty(map) || !Uri.TryCreate(url, UriKind.Absolute, out u)) return url;
            string any = null;
            foreach (string pair in map.Split(';'))
            {
                int eq = pair.IndexOf('=');
                if (eq < 0) continue;
                string from = pair.Substring(0, eq).Trim(), to = pair.Substring(eq + 1).Trim();
                if (from == u.Host || from == u.Authority) return u.Scheme + "://" + to + u.PathAndQuery;
                if (from == "*" && any == null) any = to;
            }
            return any == null ? url : u.Scheme + "://" + any + u.PathAndQuery;
        }

        public string url { get { return mUrl; } }
        public bool isDone { get { return task.IsCompleted; } }
        public float progress { get { return task.IsCompleted ? 1f : 0f; } }

        /// <summary>The body (waits for the request if it has not ended yet).</summary>
        public byte[] bytes { get { return task.Result; } }
        public int bytesDownloaded { get { return task.IsCompleted ? task.Result.Length : 0; } }
        public string text { get { using (StreamReader r = new StreamReader(new MemoryStream(bytes), System.Text.Encoding.UTF8, true)) return r.ReadToEnd(); } }

        /// <summary>Null on success, else the HTTP status ("404 Not Found") or the failure's message.</summary>
        public string error { get { task.Wait(); return mError; } }

        public void Dispose() { }
    }

    /// <summary>Unity's web cache; there is none here.</summary>
    public static class Caching
    {
        public static bool CleanCache() { return true; }
    }
}
