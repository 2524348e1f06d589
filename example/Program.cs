// The libraries' one short example. It plays the app: it hands in its own INativeMethods, runs each
// job of the three libraries and prints what the job gave back. Analytics and downloads run on the
// stand-ins under stubs/ (see the README).
namespace Example
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Net;
    using System.Threading.Tasks;
    using Android.App;
    using Com.Elvavan.Urlimageviewhelper;
    using ValvaBex;
    using ValvaBex.Analytics;
    using ValvaBex.GUI;

    /// <summary>
    /// Each section prints a header and then what it reads back, so the console output follows the
    /// code in the same order.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The order of sections matters. Utils.NativeMethods must be set before the first Run,
        /// because TrackSystem reads Utils.NativeMethods.Value. The web view's event handlers are
        /// attached only after GoBack, so just the two later loading calls print.
        /// </summary>
        public static async Task Main()
        {
            Console.WriteLine("== ValvaBex: string and collection helpers");
            Console.WriteLine($"\"a,b,,c\".Count(',') = {"a,b,,c".Count(',')}");
            Console.WriteLine($"\" \".IsNullOrEmpty() = {" ".IsNullOrEmpty()}, IsNullOrWhiteSpace() = {" ".IsNullOrWhiteSpace()}, IsNullOrEmptyOrWhiteSpace() = {" ".IsNullOrEmptyOrWhiteSpace()}");
            Console.WriteLine($"\"Hello\".EqualsIgnoreCase(\"HELLO\") = {"Hello".EqualsIgnoreCase("HELLO")}, with null = {"Hello".EqualsIgnoreCase(null)}");
            // The collection starts with "old" so the printout shows what RefreshWith left of it.
            // AddUnique("a") repeats an item that is already present.
            ObservableCollection<string> items = new ObservableCollection<string> { "old" };
            items.RefreshWith(new[] { "a", "b" });
            items.AddUnique("a");
            items.ForEach(item => Console.WriteLine($"item {item}"));

            Console.WriteLine("== ValvaBex: SetBinding, CustomFormsWebView and ImageButton");
            Page page = new Page { Number = 7 };
            CustomFormsWebView web = new CustomFormsWebView { BindingContext = page };
            web.SetBinding<int, string>(CustomFormsWebView.UrlProperty, nameof(Page.Number), n => "https://example.org/page/" + n);
            // Page.Back starts as null, and null == "yes" is false, so the forward function gives
            // false until Back holds "yes". The back function writes true as "yes" and false as
            // "no".
            web.SetBinding<string, bool>(CustomFormsWebView.CanGoBackProperty, nameof(Page.Back), s => s == "yes", b => b ? "yes" : "no");
            Console.WriteLine($"Url from Number 7: {web.Url}; Back after binding: {page.Back}");
            // Setting the view's property runs the back function if the binding writes back, so
            // the next line shows whether Page.Back became "yes".
            web.CanGoBack = true;
            Console.WriteLine($"Back after CanGoBack = true: {page.Back}");
            web.GoBack();
            web.StartedLoading += (s, url) => Console.WriteLine($"StartedLoading {url}");
            web.FinishedLoading += (s, url) => Console.WriteLine($"FinishedLoading {url}, Url is {web.Url}");
            web.OnStartedLoading("https://example.org/next");
            web.OnFinishedLoading("https://example.org/next");

            ImageButton button = new ImageButton { Image = "icon.png", NoBox = true };
            // Task.Yield makes the rest of the handler run as a continuation, so its line prints
            // before the next section only if PerformClick awaits the handler's task.
            button.ClickedHandler = async sender =>
            {
                await Task.Yield();
                Console.WriteLine($"clicked {sender.Image}, NoBox {sender.NoBox}");
            };
            await button.PerformClick();

            Console.WriteLine("== ValvaBex: SegmentWrap");
            // Lazy defers building NativeMethods until TrackSystem first reads Value. The
            // assignment must come before Run, or Value would be read from a null property.
            Utils.NativeMethods = new Lazy<INativeMethods>(() => new NativeMethods());
            // A secret is given, so Run calls Setup first. The loop then reads the messages the
            // calls left in Segment.Analytics.Client.
            Run(new SegmentWrap(), "segment-write-key");
            foreach (Segment.Model.Message message in Segment.Analytics.Client.Messages)
            {
                Console.WriteLine($"{message.Type} {message.Event} user {message.UserId}: {Show(message.Properties)}");
            }

            Console.WriteLine("== ValvaBexAnalytics: AppCenterWrap");
            AppCenterWrap appCenter = new AppCenterWrap();
            // This wrapper is started through SetupAndroid, so Run below gets a null secret and
            // skips Setup.
            appCenter.SetupAndroid("app-center-secret", new Application(), new Activity());
            Console.WriteLine($"started with {Microsoft.AppCenter.AppCenter.AppSecret}: {string.Join(", ", Microsoft.AppCenter.AppCenter.StartedServices)}");
            Run(appCenter, null);
            foreach (KeyValuePair<string, Dictionary<string, string>> e in Microsoft.AppCenter.Analytics.Analytics.Events)
            {
                Console.WriteLine($"{e.Key}: {Show(e.Value)}");
            }

            Console.WriteLine("== Urlimageviewhelper");
            // Each downloader is asked about the same five URLs (http, file, asset, content and
            // contact), so the printed rows show which downloader claims which kind.
            IUrlDownloader[] downloaders = { new HttpUrlDownloader(), new FileUrlDownloader(), new AssetUrlDownloader(), new ContentUrlDownloader(), new ContactContentUrlDownloader() };
            foreach (IUrlDownloader downloader in downloaders)
            {
                Console.WriteLine($"{downloader.GetType().Name}: AllowCache {downloader.AllowCache()}, http {downloader.CanDownloadUrl("http://example.org/a.png")}, file {downloader.CanDownloadUrl("file:///tmp/a.png")}, asset {downloader.CanDownloadUrl("file:///android_asset/a.png")}, content {downloader.CanDownloadUrl("content://media/a.png")}, contact {downloader.CanDownloadUrl("content://com.android.contacts/photo/1")}");
            }

            string file = Path.Combine(Path.GetTempPath(), "valvabex-example.txt");
            File.WriteAllText(file, "bytes of a local image");
            Callback callback = new Callback();
            new FileUrlDownloader().Download(new Activity(), new Uri(file).AbsoluteUri, "cached.png", callback, callback);

            HttpUrlDownloader http = new HttpUrlDownloader();
            http.RequestPropertiesCallback = new RequestProperties();
            Console.WriteLine($"RequestPropertiesCallback reads back {http.RequestPropertiesCallback.GetType().Name}");
            // Two separate reads of Instance are compared by reference, so true means the property
            // hands back one shared object.
            Console.WriteLine($"DrawableCache.Instance is shared: {ReferenceEquals(DrawableCache.Instance, DrawableCache.Instance)}");
            Console.WriteLine($"BuildConfig: {BuildConfig.ApplicationId} {BuildConfig.BuildType} Debug {BuildConfig.Debug} VersionCode {BuildConfig.VersionCode} Flavor '{BuildConfig.Flavor}' VersionName '{BuildConfig.VersionName}'");
            Console.WriteLine($"Constants: Honeycomb {Constants.Honeycomb}, Logtag {Constants.Logtag}, LogEnabled {Constants.LogEnabled}");
        }

        /// <summary>
        /// A null secret means the wrapper was set up beforehand. The compiler fills methodName
        /// with "Run" for every call here, and TrackFailure and TrackException also get the line
        /// number of their call.
        /// </summary>
        private static void Run(AnalyticsBase analytics, string secret)
        {
            if (secret != null)
            {
                analytics.Setup(secret);
            }

            analytics.Track("Opened");
            analytics.Track("Saved", new Dictionary<string, string> { { "Size", "3" } });
            analytics.Identify(new Dictionary<string, string> { { "Plan", "free" } });
            analytics.TrackFailure("offline");
            try
            {
                // Throwing and catching, rather than just constructing the exception, gives it a
                // stack trace for TrackException to report.
                throw new InvalidOperationException("boom");
            }
            catch (InvalidOperationException e)
            {
                analytics.TrackException(e, "while saving");
            }

            // This comes last, so the System event follows the others. It is built from the
            // NativeMethods class below; for example, ScreenWidthPx arrives as "1080".
            analytics.TrackSystem();
        }

        /// <summary>
        /// Formats a property dictionary as key=value pairs joined by ", ", in the dictionary's
        /// enumeration order.
        /// </summary>
        private static string Show<T>(IDictionary<string, T> properties)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, T> pair in properties)
            {
                // A null value prints as "null" instead of failing on ToString.
                string value = pair.Value?.ToString() ?? "null";
                // Only the first line of each value is kept, trimmed, so a multi-line value such
                // as "boom\n   at ..." prints as "boom".
                pairs.Add($"{pair.Key}={value.Split('\n')[0].Trim()}");
            }

            return string.Join(", ", pairs);
        }

        /// <summary>
        /// Page raises no property-change notices, so the bindings read it when they are made and
        /// later changes on Page would not reach the view. Writes from the view still land through
        /// its setters.
        /// </summary>
        private class Page
        {
            public int Number { get; set; }

            public string Back { get; set; }
        }

        /// <summary>
        /// As a Java.Lang.Object made with the parameterless constructor, the callback gets a
        /// Java-side handle of its own.
        /// </summary>
        private class Callback : Java.Lang.Object, IUrlDownloaderUrlDownloaderCallback, Java.Lang.IRunnable
        {
            public void OnDownloadComplete(IUrlDownloader downloader, Stream stream, string url)
            {
                // Reads the whole stream as text, so the file written above prints as "bytes of a
                // local image".
                Console.WriteLine($"{downloader.GetType().Name} downloaded {url}: {new StreamReader(stream).ReadToEnd()}");
            }

            public void Run()
            {
                Console.WriteLine("completion ran");
            }
        }

        /// <summary>
        /// The interface declares no members, so an empty class satisfies it. The example only
        /// checks that the property returns the object that was set.
        /// </summary>
        private class RequestProperties : Java.Lang.Object, UrlImageViewHelper.IRequestPropertiesCallback
        {
        }

        /// <summary>
        /// The example app's platform code: what a console can tell, and nothing more.
        /// </summary>
        private class NativeMethods : INativeMethods
        {
            /// <summary>
            /// These values feed TrackSystem; width and height reach the System event as "1080" and
            /// "1920".
            /// </summary>
            public string GetUniqueId() => "example-device";

            public string GetAppVersion() => "1.0";

            public string GetSystemVersion() => Environment.OSVersion.VersionString;

            /// <summary>
            /// The machine name is reported as the manufacturer and model.
            /// </summary>
            public string GetDeviceManufactuererAndModel() => Environment.MachineName;

            public int GetScreenWidthPx() => 1080;

            public int GetScreenHeightPx() => 1920;

            public void LogInfo(string tag, string text) => Console.WriteLine($"{tag}: {text}");

            public void Toast(string text, bool longDuration = false) => Console.WriteLine(text);

            public string GetStoragePath(string fileName) => Path.Combine(Path.GetTempPath(), fileName);

            public IWebProxy GetWebProxy(string url, bool bypassonlocal) => null;

            /// <summary>
            /// Methods a console cannot carry out throw NotSupportedException, so any code path
            /// reaching one stops with that error.
            /// </summary>
            public void SetBackButtonIcon(string drawableName) => throw new NotSupportedException();

            public void HideAppIcon() => throw new NotSupportedException();

            public string GetTextClipBoard() => throw new NotSupportedException();

            public void SetTextClipBoard(string text) => throw new NotSupportedException();

            public void ShareText(string textToShare) => throw new NotSupportedException();

            public string MarkdownToHtml(string markdown) => throw new NotSupportedException();

            /// <summary>
            /// Scales by a fixed 2.5 and rounds with Math.Round's default to-even rule: 10 dp gives
            /// 25 px, 3 dp gives 7.5 which rounds to 8, and 1 dp gives 2.5 which rounds to 2.
            /// </summary>
            public int DpToPx(double dp) => (int)Math.Round(dp * 2.5);

            /// <summary>
            /// Ends the whole process at once with exit code 0, skipping any output still to come.
            /// </summary>
            public void Quit() => Environment.Exit(0);

            public void RestartApp() => throw new NotSupportedException();

            public void ShowLoading(string title, string msg) => Console.WriteLine($"{title}: {msg}");

            /// <summary>
            /// Does nothing, because ShowLoading above only prints a line.
            /// </summary>
            public void DismissLoading()
            {
            }

            /// <summary>
            /// Always true, so any code that branches on it takes the Lollipop-or-higher path.
            /// </summary>
            public bool IsLollipopOrHigher() => true;

            public double MeasureTextHeight(string text, double fontSize, double width, string font = null) => throw new NotSupportedException();

            public double MeasureHtmlHeight(string text, double fontSize, double width, string font = null) => throw new NotSupportedException();
        }
    }
}
