/*
 * Checks that AppCenterWrap turns each call into one App Center event, read back from the
 * recording Analytics.Events list. Setup starts both services, and Track, Failure and Exception
 * add the calling method and line. Identify passes its traits as they are, and the caller's
 * dictionary is never changed. Each test starts from an empty list with FakeNativeMethods
 * installed, so event counts and system values are known.
 */
namespace ValvaBex.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.App;
    using Microsoft.AppCenter;
    using ValvaBex.Analytics;
    using Xunit;
    using Analytics = Microsoft.AppCenter.Analytics.Analytics;
    using Crashes = Microsoft.AppCenter.Crashes.Crashes;

    /// <summary>
    /// Shares a collection with SegmentWrapTests so xUnit never runs the two classes at once, since
    /// both reset static state such as Utils.NativeMethods in their constructors.
    /// </summary>
    [Collection("Analytics statics")]
    public class AppCenterWrapTests
    {
        private readonly AppCenterWrap wrap = new AppCenterWrap();

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test.
        /// </summary>
        public AppCenterWrapTests()
        {
            FakeNativeMethods.Install();
            Analytics.Events.Clear();
        }

        /// <summary>
        /// The newest recorded event; Last() throws if the test has recorded none.
        /// </summary>
        private static KeyValuePair<string, Dictionary<string, string>> Last => Analytics.Events.Last();

        [Fact]
        public void SetupAndroidStartsAnalyticsAndCrashes()
        {
            this.wrap.SetupAndroid("app-secret", new Application(), new Activity());
            Assert.Equal("app-secret", AppCenter.AppSecret);
            Assert.Contains(typeof(Analytics), AppCenter.StartedServices);
            Assert.Contains(typeof(Crashes), AppCenter.StartedServices);
        }

        [Fact]
        public void TrackAddsTheCallersMethodToACopy()
        {
            this.wrap.Track("Opened");
            Assert.Equal("Opened", Last.Key);
            // No properties were passed, yet the event holds Method set to this test's name,
            // because the wrapper adds its caller's name.
            Assert.Equal(new Dictionary<string, string> { { "Method", nameof(this.TrackAddsTheCallersMethodToACopy) } }, Last.Value);

            Dictionary<string, string> props = new Dictionary<string, string> { { "Size", "3" } };
            // The same dictionary is passed twice, and Assert.Single below checks that it still
            // holds only Size, so each call works on a copy.
            this.wrap.Track("Saved", props);
            this.wrap.Track("Saved", props);
            Assert.Equal(new Dictionary<string, string> { { "Size", "3" }, { "Method", nameof(this.TrackAddsTheCallersMethodToACopy) } }, Last.Value);
            Assert.Single(props);
            // Three Track calls give three events.
            Assert.Equal(3, Analytics.Events.Count);
        }

        [Fact]
        public void IdentifyLeavesTheCallersDictionary()
        {
            Dictionary<string, string> traits = new Dictionary<string, string> { { "Plan", "free" } };
            this.wrap.Identify(traits);
            this.wrap.Identify(traits);
            // Identify records under the name "Identify" with the traits alone and no Method
            // added, and null traits record an empty dictionary.
            Assert.Equal("Identify", Last.Key);
            Assert.Equal(traits, Last.Value);
            Assert.Single(traits);

            this.wrap.Identify(null);
            Assert.Empty(Last.Value);
        }

        [Fact]
        public void TrackFailureAndException()
        {
            // An explicit method and line name the source, and LineNumber is kept as the text
            // "12"; with no arguments, Note is left out and the line is the caller's own, so it
            // parses as a positive number.
            this.wrap.TrackFailure("offline", null, "Save", 12);
            Assert.Equal("Failure", Last.Key);
            Assert.Equal(new Dictionary<string, string> { { "Method", "Save" }, { "LineNumber", "12" }, { "Note", "offline" } }, Last.Value);
            this.wrap.TrackFailure();
            Assert.False(Last.Value.ContainsKey("Note"));
            Assert.True(int.Parse(Last.Value["LineNumber"]) > 0);

            // This exception is never thrown, so its StackTrace is null and the event's Stacktrace
            // value is null.
            Exception error = new InvalidOperationException("boom");
            this.wrap.TrackException(error, "while saving", null, "Save", 40);
            Assert.Equal("Exception", Last.Key);
            Assert.Equal(
                new Dictionary<string, string> { { "LineNumber", "40" }, { "Message", "boom" }, { "Stacktrace", null }, { "Note", "while saving" }, { "Method", "Save" } },
                Last.Value);
            this.wrap.TrackException(error);
            Assert.False(Last.Value.ContainsKey("Note"));
            Assert.True(int.Parse(Last.Value["LineNumber"]) > 0);
            // With no method given, Method falls back to the calling test's name.
            Assert.Equal(nameof(this.TrackFailureAndException), Last.Value["Method"]);

            Dictionary<string, string> props = new Dictionary<string, string> { { "Try", "2" } };
            this.wrap.TrackFailure(null, props);
            this.wrap.TrackException(error, null, props);
            Assert.Single(props);

            // A caller key that the exception event also writes, here Message, makes the call
            // throw ArgumentException; the count of six below shows that call recorded nothing.
            Assert.Throws<ArgumentException>(() => this.wrap.TrackException(error, null, new Dictionary<string, string> { { "Message", "mine" } }));
            Assert.Equal(6, Analytics.Events.Count);
        }

        [Fact]
        public void TrackSystemGoesThroughTrack()
        {
            // TrackSystem goes through Track, so Method is "TrackSystem" rather than this test.
            // The values come from FakeNativeMethods, with the height 1920 kept as the text
            // "1920".
            this.wrap.TrackSystem();
            Assert.Equal("System", Last.Key);
            Assert.Equal("Acme Phone", Last.Value["DeviceManufacturerAndModel"]);
            Assert.Equal("1920", Last.Value["ScreenHeightPx"]);
            Assert.Equal("TrackSystem", Last.Value["Method"]);
        }
    }
}
