/*
 * Reports app events, failures and exceptions to App Center Analytics, once SetupAndroid has
 * started the SDK with analytics and crash reporting. Each tracking method copies the caller's
 * properties into a new dictionary, adds caller details that the compiler fills in through
 * CallerMemberName and CallerLineNumber, and sends one named event. TrackException adds its own
 * keys and then goes through Track, which adds the method name.
 */
using Android.App;
using Microsoft.AppCenter;
using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;

namespace ValvaBex.Analytics
{
    using Analytics = Microsoft.AppCenter.Analytics.Analytics;

    public class AppCenterWrap : AnalyticsBase
    {
        public override void Setup(string secret)
        {
        }

        public void SetupAndroid(string secret, Application app, Activity activity)
        {
            // Setup's body is empty, so this is where the SDK gets started.
            AppCenter.Start(secret,
                       typeof(Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));
        }

        public override void Track(string eventName, Dictionary<string, string> props, [CallerMemberName] string methodName = null)
        {
            if (props == null)
            {
                props = new Dictionary<string, string>();
            }
            // Copied, so the caller's dictionary is never changed and can be passed again.
            props = new Dictionary<string, string>(props);
            // Dictionary.Add throws ArgumentException if the caller's props already hold a
            // "Method" key.
            props.Add("Method", methodName);
            Analytics.TrackEvent(eventName, props);
        }

        public override void Track(string eventName, [CallerMemberName] string methodName = null)
        {
            // Passes methodName on explicitly, so the event names the original caller rather than
            // this overload.
            Track(eventName, null, methodName);
        }
        public override void Identify(Dictionary<string, string> traits)
        {
            var props = new Dictionary<string, string>();
            if (traits != null)
            {
                foreach (var t in traits.Keys)
                {
                    // Copied key by key, so the caller's traits dictionary is never sent or
                    // changed.
                    props.Add(t, traits[t]);
                }
            }
            Analytics.TrackEvent("Identify", props);
        }


        public override void TrackFailure(string note = null, Dictionary<string, string> props = null, [CallerMemberName] string methodName = null, [CallerLineNumber] int lineNumber = 0)
        {
            if (props == null)
            {
                props = new Dictionary<string, string>();
            }
            props = new Dictionary<string, string>(props);
            props.Add("Method", methodName);
            props.Add("LineNumber", lineNumber.ToString());
            if (note != null) { props.Add("Note", note); }
            Analytics.TrackEvent("Failure", props);
        }

        public override void TrackException(Exception e, string note = null, Dictionary<string, string> props = null, [CallerMemberName] string methodName = null, [CallerLineNumber] int lineNumber = 0)
        {
            if (props == null)
            {
                props = new Dictionary<string, string>();
            }
            props = new Dictionary<string, string>(props);
            props.Add("LineNumber", lineNumber.ToString());
            props.Add("Message", e.Message);
            props.Add("Stacktrace", e.StackTrace);
            if (note != null) { props.Add("Note", note); }
            // Track adds the "Method" key, so an "Exception" event carries Method, LineNumber,
            // Message, Stacktrace and, if given, Note.
            Track("Exception", props, methodName);
        }
    }
}
