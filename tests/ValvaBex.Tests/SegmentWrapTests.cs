/*
 * Checks SegmentWrap against the recording Segment client. Setup takes the user id from the native
 * methods and makes a fresh client. Track messages carry that id and the caller's method,
 * exceptions and failures keep numeric line numbers, and Identify sends traits. Each test gets a
 * new client from Setup, so Messages starts empty.
 */
namespace ValvaBex.Tests
{
    using System;
    using System.Collections.Generic;
    using Segment.Model;
    using ValvaBex.Analytics;
    using Xunit;
    using SegmentAnalytics = global::Segment.Analytics;

    /// <summary>
    /// Shares a collection with AppCenterWrapTests, so the two never run in parallel over the
    /// shared Utils.NativeMethods.
    /// </summary>
    [Collection("Analytics statics")]
    public class SegmentWrapTests
    {
        private readonly IAnalyticsWrap wrap = new SegmentWrap();

        /// <summary>
        /// The fake must be installed before Setup, which reads the unique id from it.
        /// </summary>
        public SegmentWrapTests()
        {
            FakeNativeMethods.Install();
            this.wrap.Setup("write-key");
        }

        /// <summary>
        /// The newest message; the index is out of range if there is none.
        /// </summary>
        private static Message Last => SegmentAnalytics.Client.Messages[SegmentAnalytics.Client.Messages.Count - 1];

        [Fact]
        public void SetupReadsTheUserIdThenMakesTheClient()
        {
            Assert.Equal("device-1", SegmentWrap.UserId);
            Assert.Equal("write-key", SegmentAnalytics.Client.WriteKey);
            Assert.Empty(SegmentAnalytics.Client.Messages);
        }

        [Fact]
        public void TrackAddsTheCallersMethod()
        {
            this.wrap.Track("Opened");
            Assert.Equal("track", Last.Type);
            Assert.Equal("device-1", Last.UserId);
            Assert.Equal("Opened", Last.Event);
            // Properties are a Dictionary<string, object>, and Method is this test's name because
            // the wrapper adds its caller.
            Assert.Equal(new Dictionary<string, object> { { "Method", nameof(this.TrackAddsTheCallersMethod) } }, Last.Properties);

            this.wrap.Track("Saved", new Dictionary<string, string> { { "Size", "3" } });
            Assert.Equal(new Dictionary<string, object> { { "Size", "3" }, { "Method", nameof(this.TrackAddsTheCallersMethod) } }, Last.Properties);

            // A caller's own Method key throws ArgumentException, and the count of two shows no
            // message was kept for that call.
            Assert.Throws<ArgumentException>(() => this.wrap.Track("Saved", new Dictionary<string, string> { { "Method", "mine" } }));
            Assert.Equal(2, SegmentAnalytics.Client.Messages.Count);
        }

        [Fact]
        public void TrackExceptionAndFailure()
        {
            Exception error;
            // The exception is thrown and caught so that it has a stack trace, which the
            // Stacktrace property must equal.
            try
            {
                throw new InvalidOperationException("boom");
            }
            catch (InvalidOperationException e)
            {
                error = e;
            }

            // Only lineNumber is named, so Method falls back to the caller, while LineNumber stays
            // the int 42, unlike the text that AppCenterWrap keeps.
            this.wrap.TrackException(error, "while saving", lineNumber: 42);
            Assert.Equal("Exception", Last.Event);
            Assert.Equal(nameof(this.TrackExceptionAndFailure), Last.Properties["Method"]);
            Assert.Equal(42, Last.Properties["LineNumber"]);
            Assert.Equal("boom", Last.Properties["Message"]);
            Assert.Equal(error.StackTrace, Last.Properties["Stacktrace"]);
            Assert.Equal("while saving", Last.Properties["Note"]);

            // Without a note, Note is left out, and the caller's line number is filled in as an
            // int.
            this.wrap.TrackException(error);
            Assert.False(Last.Properties.ContainsKey("Note"));
            Assert.IsType<int>(Last.Properties["LineNumber"]);

            // The caller's properties are merged with Note, Method and LineNumber into one
            // message.
            this.wrap.TrackFailure("offline", new Dictionary<string, string> { { "Try", "2" } });
            Assert.Equal("Failure", Last.Event);
            Assert.Equal("offline", Last.Properties["Note"]);
            Assert.Equal("2", Last.Properties["Try"]);
            Assert.Equal(nameof(this.TrackExceptionAndFailure), Last.Properties["Method"]);
            Assert.IsType<int>(Last.Properties["LineNumber"]);

            this.wrap.TrackFailure();
            Assert.False(Last.Properties.ContainsKey("Note"));
        }

        [Fact]
        public void IdentifyCopiesTheTraits()
        {
            this.wrap.Identify(new Dictionary<string, string> { { "Plan", "free" } });
            Assert.Equal("identify", Last.Type);
            Assert.Equal("device-1", Last.UserId);
            // Identify sends a Traits payload with the user id and no Method, and null traits send
            // an empty one.
            Assert.IsType<Traits>(Last.Properties);
            Assert.Equal(new Dictionary<string, object> { { "Plan", "free" } }, Last.Properties);

            this.wrap.Identify(null);
            Assert.Empty(Last.Properties);
        }

        [Fact]
        public void TrackSystemTellsWhatTheNativeMethodsTell()
        {
            // Every value is text, screen sizes included. The unique id serves as the user id
            // rather than a property, and Method is "TrackSystem" because TrackSystem calls Track.
            this.wrap.TrackSystem();
            Assert.Equal("System", Last.Event);
            Assert.Equal(
                new Dictionary<string, object>
                {
                    { "AppVersion", "2.1" },
                    { "SystemVersion", "Android 9" },
                    { "DeviceManufacturerAndModel", "Acme Phone" },
                    { "ScreenWidthPx", "1080" },
                    { "ScreenHeightPx", "1920" },
                    { "Method", "TrackSystem" },
                },
                Last.Properties);
        }
    }
}
