/*
 * Checks the bound downloaders of com.elvavan.urlimageviewhelper: which URLs each accepts, and
 * that only HTTP allows caching. It also checks that Download reads real sources: a one-shot local
 * HTTP server, a temp file, and files under the program's assets and content folders. A Recorder
 * serves as both download callback and completion, so the order of the two calls and the
 * downloader handed back can be checked.
 */
namespace ValvaBex.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading.Tasks;
    using Android.App;
    using Com.Elvavan.Urlimageviewhelper;
    using Xunit;

    public class UrlImageViewHelperTests
    {
        [Fact]
        public void EachDownloaderTakesItsOwnUrls()
        {
            Assert.True(new HttpUrlDownloader().CanDownloadUrl("https://example.org/a.png"));
            Assert.False(new HttpUrlDownloader().CanDownloadUrl("file:///tmp/a.png"));
            // HttpUrlDownloader alone overrides allowCache to true; the loop below checks that the
            // four local kinds keep the base answer, false.
            Assert.True(new HttpUrlDownloader().AllowCache());

            Assert.True(new FileUrlDownloader().CanDownloadUrl("file:///tmp/a.png"));
            Assert.False(new FileUrlDownloader().CanDownloadUrl("http://example.org/a.png"));
            Assert.True(new AssetUrlDownloader().CanDownloadUrl("file:///android_asset/a.png"));
            Assert.False(new AssetUrlDownloader().CanDownloadUrl("file:///tmp/a.png"));
            Assert.True(new ContentUrlDownloader().CanDownloadUrl("content://media/a.png"));
            Assert.False(new ContentUrlDownloader().CanDownloadUrl("file:///tmp/a.png"));
            Assert.True(new ContactContentUrlDownloader().CanDownloadUrl("content://com.android.contacts/photo/1"));
            Assert.False(new ContactContentUrlDownloader().CanDownloadUrl("content://media/a.png"));

            foreach (IUrlDownloader local in new IUrlDownloader[] { new FileUrlDownloader(), new AssetUrlDownloader(), new ContentUrlDownloader(), new ContactContentUrlDownloader() })
            {
                Assert.False(local.AllowCache());
            }
        }

        [Fact]
        public async Task HttpDownloadHandsOnTheServedBytes()
        {
            // Listening on port 0 lets the system pick a free port, and the probe is stopped so
            // HttpListener can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add($"http://127.0.0.1:{port}/");
                server.Start();
                // The server answers one request with "served " and the path on another thread,
                // because Download blocks the test thread until the response arrives.
                Task serve = Task.Run(async () =>
                {
                    HttpListenerContext context = await server.GetContextAsync();
                    byte[] body = Encoding.UTF8.GetBytes("served " + context.Request.Url.AbsolutePath);
                    await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                    context.Response.Close();
                });

                AssertDownloads(new HttpUrlDownloader(), $"http://127.0.0.1:{port}/img.png", "served /img.png");
                // The server task is awaited after the download so that a server failure still
                // fails the test.
                await serve;
            }
        }

        [Fact]
        public void LocalDownloadsReadTheirSources()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "from a file");
            AssertDownloads(new FileUrlDownloader(), new Uri(file).AbsoluteUri, "from a file");

            // The part of the asset URL after the prefix, pics/a.png, is read from
            // assets/pics/a.png beside the program.
            WriteBesideProgram("assets/pics/a.png", "from an asset");
            AssertDownloads(new AssetUrlDownloader(), "file:///android_asset/pics/a.png", "from an asset");

            WriteBesideProgram("content/media/a.png", "from content");
            AssertDownloads(new ContentUrlDownloader(), "content://media/a.png", "from content");

            WriteBesideProgram("content/com.android.contacts/photo/1", "from a contact");
            AssertDownloads(new ContactContentUrlDownloader(), "content://com.android.contacts/photo/1", "from a contact");
        }

        [Fact]
        public void DownloadOfAMissingSourceThrows()
        {
            Recorder recorder = new Recorder();
            string missing = new Uri(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).AbsoluteUri;
            // Opening fails before either callback runs, so the exception reaches the caller and
            // the recorder stays empty.
            Assert.Throws<FileNotFoundException>(() => new FileUrlDownloader().Download(new Activity(), missing, "x", recorder, recorder));
            Assert.Empty(recorder.Calls);
        }

        [Fact]
        public void RequestPropertiesCallbackReadsBackWhatWasSet()
        {
            HttpUrlDownloader downloader = new HttpUrlDownloader();
            Properties properties = new Properties();
            // The setter takes any callback object, and null reads back as null.
            downloader.RequestPropertiesCallback = properties;
            Assert.Same(properties, downloader.RequestPropertiesCallback);
            downloader.RequestPropertiesCallback = null;
            Assert.Null(downloader.RequestPropertiesCallback);
        }

        [Fact]
        public void DrawableCacheIsShared()
        {
            // Both reads give one shared instance.
            DrawableCache cache = DrawableCache.Instance;
            Assert.NotNull(cache);
            Assert.Same(cache, DrawableCache.Instance);
        }

        private static void AssertDownloads(IUrlDownloader downloader, string url, string expected)
        {
            Recorder recorder = new Recorder();
            // The recorder is passed as both callback and completion, and "cached.png" is the file
            // name argument.
            downloader.Download(new Activity(), url, "cached.png", recorder, recorder);
            // The callback must come before run, and the downloader it receives must be the same
            // object the test called.
            Assert.Equal(new[] { "complete " + url + ": " + expected, "run" }, recorder.Calls);
            Assert.Same(downloader, recorder.Downloader);
        }

        private static void WriteBesideProgram(string path, string text)
        {
            // Paths are relative to AppContext.BaseDirectory, the root the asset and content
            // downloaders read from; folders are made as needed and existing files are
            // overwritten.
            string full = Path.Combine(AppContext.BaseDirectory, path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllText(full, text);
        }

        /// <summary>
        /// Derives from Java.Lang.Object and implements both interfaces so the Java side can call
        /// onDownloadComplete and run on it.
        /// </summary>
        private class Recorder : Java.Lang.Object, IUrlDownloaderUrlDownloaderCallback, Java.Lang.IRunnable
        {
            public List<string> Calls { get; } = new List<string>();

            public IUrlDownloader Downloader { get; private set; }

            public void OnDownloadComplete(IUrlDownloader downloader, Stream stream, string url)
            {
                this.Downloader = downloader;
                // The stream is read inside the callback because the Java side disposes it once
                // the callback returns.
                this.Calls.Add("complete " + url + ": " + new StreamReader(stream).ReadToEnd());
            }

            public void Run()
            {
                this.Calls.Add("run");
            }
        }

        /// <summary>
        /// An empty callback object, used only to test that the property keeps what it is given.
        /// </summary>
        private class Properties : Java.Lang.Object, UrlImageViewHelper.IRequestPropertiesCallback
        {
        }
    }
}
