// Stand-in for the Java library that DroidIonBinding binds (com.elvavan.urlimageviewhelper), which
// can't be had here, written from the binding's names and comments. Its classes are the Java side
// that Android.Runtime.JavaVM creates and calls; they read real files and URLs.
namespace com.elvavan.urlimageviewhelper
{
    using System;
    using System.IO;
    using System.Net.Http;
    using Android.Content;
    using Android.Runtime;

    public abstract class UrlDownloader
    {
        /// <summary>
        /// Only downloads from the network are worth caching: the local sources say no.
        /// </summary>
        public virtual bool allowCache()
        {
            return false;
        }

        public abstract bool canDownloadUrl(string url);

        /// <summary>
        /// Hands the opened stream to callback.onDownloadComplete, then runs the completion, both on
        /// the calling thread. A source that can't be opened throws.
        /// </summary>
        public void download(Context context, string url, string filename, object callback, object completion)
        {
            using (Stream stream = this.open(url))
            {
                JavaVM.Call(
                    callback.GetType(),
                    callback,
                    "onDownloadComplete.(Lcom/elvavan/urlimageviewhelper/UrlDownloader;Ljava/io/InputStream;Ljava/lang/String;)V",
                    new object[] { this, stream, url });
            }

            JavaVM.Call(completion.GetType(), completion, "run.()V", new object[0]);
        }

        protected abstract Stream open(string url);
    }

    public class HttpUrlDownloader : UrlDownloader
    {
        private static readonly HttpClient Client = new HttpClient();
        private object requestPropertiesCallback;

        public object getRequestPropertiesCallback()
        {
            return this.requestPropertiesCallback;
        }

        public void setRequestPropertiesCallback(object callback)
        {
            this.requestPropertiesCallback = callback;
        }

        public override bool allowCache()
        {
            return true;
        }

        public override bool canDownloadUrl(string url)
        {
            return url.StartsWith("http://") || url.StartsWith("https://");
        }

        protected override Stream open(string url)
        {
            HttpResponseMessage response = Client.GetAsync(url).GetAwaiter().GetResult();
            response.EnsureSuccessStatusCode();
            return response.Content.ReadAsStreamAsync().GetAwaiter().GetResult();
        }
    }

    public class FileUrlDownloader : UrlDownloader
    {
        public override bool canDownloadUrl(string url)
        {
            return url.StartsWith("file:");
        }

        protected override Stream open(string url)
        {
            return File.OpenRead(new Uri(url).LocalPath);
        }
    }

    /// <summary>
    /// The stand-in device's assets are the assets folder beside the running program.
    /// </summary>
    public class AssetUrlDownloader : UrlDownloader
    {
        private const string Prefix = "file:///android_asset/";

        public override bool canDownloadUrl(string url)
        {
            return url.StartsWith(Prefix);
        }

        protected override Stream open(string url)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "assets", Uri.UnescapeDataString(url.Substring(Prefix.Length))));
        }
    }

    /// <summary>
    /// The stand-in device's content is the content folder beside the running program:
    /// content://authority/path is content/authority/path.
    /// </summary>
    public class ContentUrlDownloader : UrlDownloader
    {
        public override bool canDownloadUrl(string url)
        {
            return url.StartsWith("content:");
        }

        protected override Stream open(string url)
        {
            Uri uri = new Uri(url);
            string path = Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/'));
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "content", uri.Authority, path));
        }
    }

    public class ContactContentUrlDownloader : ContentUrlDownloader
    {
        public override bool canDownloadUrl(string url)
        {
            return url.StartsWith("content://com.android.contacts/");
        }
    }

    public class SoftReferenceHashTable
    {
    }

    public class DrawableCache : SoftReferenceHashTable
    {
        private static readonly DrawableCache Instance = new DrawableCache();

        public static DrawableCache getInstance()
        {
            return Instance;
        }
    }
}
