/*
 * Sends analytics to Segment under a single device-derived user id. Setup stores the id from the
 * native layer's unique id and initializes the Segment client. After that, every tracking call
 * copies the caller's string dictionary into a Segment property bag, appends caller info, and
 * sends it with that id. Exceptions and failures go out under the fixed event names "Exception"
 * and "Failure", with the line number and an optional note added.
 */
namespace ValvaBex.Analytics
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using ValvaBex;
    using Segment;
    using Segment.Model;

    public class SegmentWrap : AnalyticsBase
    {
        /// <summary>
        /// Shared across all instances and null until Setup runs, so Setup must precede any Track
        /// or Identify call.
        /// </summary>
        public static string UserId { get; private set; }

        public override void Setup(string secret)
        {
            UserId = Utils.NativeMethods.Value.GetUniqueId();
            Analytics.Initialize(secret);
        }

        public override void Track(
            string eventName,
            Dictionary<string, string> otherProps,
            [CallerMemberName] string methodName = null)
        {
            Properties eventProps = new Properties();

            if (otherProps != null)
            {
                foreach (string k in otherProps.Keys)
                {
                    eventProps.Add(k, otherProps[k]);
                }
            }

            // Added after the caller's entries; for a call from a method named Login, this records
            // Method = Login.
            eventProps.Add("Method", methodName);

            Analytics.Client.Track(UserId, eventName, eventProps);
        }

        public override void Track(string eventName, [CallerMemberName] string methodName = null)
        {
            // Passes methodName on explicitly so the recorded Method is the original caller, not
            // this overload.
            this.Track(eventName, null, methodName);
        }

        public override void TrackException(
            Exception e,
            string note = null,
            Dictionary<string, string> otherProps = null,
            [CallerMemberName] string methodName = null,
            [CallerLineNumber] int lineNumber = 0)
        {
            Properties eventProps = new Properties();

            if (otherProps != null)
            {
                foreach (string k in otherProps.Keys)
                {
                    eventProps.Add(k, otherProps[k]);
                }
            }

            eventProps.Add("Method", methodName);
            eventProps.Add("LineNumber", lineNumber);
            // e must be non-null, since Message and StackTrace are read directly.
            eventProps.Add("Message", e.Message);
            eventProps.Add("Stacktrace", e.StackTrace);

            // When no note is given, the Note property is left out entirely rather than sent as
            // null.
            if (note != null)
            {
                eventProps.Add("Note", note);
            }

            Analytics.Client.Track(UserId, "Exception", eventProps);
        }

        public override void TrackFailure(
            string note = null,
            Dictionary<string, string> otherProps = null,
            [CallerMemberName] string methodName = null,
            [CallerLineNumber] int lineNumber = 0)
        {
            Properties eventProps = new Properties();

            if (otherProps != null)
            {
                foreach (string k in otherProps.Keys)
                {
                    eventProps.Add(k, otherProps[k]);
                }
            }

            eventProps.Add("Method", methodName);
            eventProps.Add("LineNumber", lineNumber);

            if (note != null)
            {
                eventProps.Add("Note", note);
            }

            Analytics.Client.Track(UserId, "Failure", eventProps);
        }

        public override void Identify(Dictionary<string, string> traits)
        {
            Traits t = new Traits();

            // Null traits still send an identify call, with an empty trait set.
            if (traits != null)
            {
                foreach (string k in traits.Keys)
                {
                    t.Add(k, traits[k]);
                }
            }

            Analytics.Client.Identify(UserId, t);
        }
    }
}
