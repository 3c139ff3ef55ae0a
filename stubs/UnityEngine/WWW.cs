// Stand-in for Unity's legacy WWW (a yield instruction, as the engine's): a "file://" URL is read at
// once but, as the engine loads it in the background, is done from the next frame on; an http(s)
// URL is fetched with a real GET on a task (isDone when it ends). Nothing is faked.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        private volatile bool done;
        private byte[] data;
        private string err;
        private int fileFrame = -1;

        public WWW(string url)
        {
            this.url = url;
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                ReadFile(FilePath(url));
                fileFrame = Time.frameCount;
            }
            else if (url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            {
                Task.Run(Fetch);
            }
            else
            {
                err = "Unsupported protocol";
                done = true;
            }
        }

        public string url { get; private set; }
        public bool isDone { get { return done || (fileFrame >= 0 && Time.frameCount > fileFrame); } }
        public override bool keepWaiting { get { return !isDone; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? err : null; } }
        public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
        public string text { get { return isDone && data != null ? Encoding.UTF8.GetString(data) : ""; } }

        // A new texture from the downloaded image (a blank one when the bytes are not an image).
        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(2, 2);
                LoadImageIntoTexture(tex);
                return tex;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (texture == null) throw new ArgumentNullException("texture");
            if (!isDone || data == null || !texture.LoadImage(data))
                Debug.LogError("WWW.LoadImageIntoTexture: no image data from " + url);
        }

        private static string FilePath(string fileUrl)
        {
            string path = fileUrl.Substring("file://".Length);
            // file:///C:/x -> C:/x on Windows; on other systems the leading slash is the root.
            if (Path.DirectorySeparatorChar == '\\' && path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
            if (!File.Exists(path))
            {
                string unescaped = Uri.UnescapeDataString(path);
                if (File.Exists(unescaped)) path = unescaped;
            }
            return path;
        }

        private void ReadFile(string path)
        {
            try
            {
                data = File.ReadAllBytes(path);
            }
            catch (Exception)
            {
                err = "Couldn't open file " + path;
            }
        }

        private async Task Fetch()
        {
            try
            {
                using (HttpResponseMessage resp = await client.GetAsync(url).ConfigureAwait(false))
                {
                    data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if ((int)resp.StatusCode >= 400) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception)
            {
                err = "Cannot connect to destination host";
            }
            finally
            {
                done = true;
            }
        }

        public void Dispose() { }
    }
}
