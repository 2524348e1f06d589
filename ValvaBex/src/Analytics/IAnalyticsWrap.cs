/*
 * Defines the analytics contract: one-time setup with a secret, identifying the user with traits,
 * and tracking named events, exceptions and failures with optional string properties. Caller-info
 * attributes let the compiler fill in the calling member's name and line, so callers normally omit
 * those arguments.
 */
namespace ValvaBex.Analytics
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public interface IAnalyticsWrap
    {
        void Setup(string secret);

        void Track(string eventName, Dictionary<string, string> props, [CallerMemberName] string methodName = null);

        void Track(string eventName, [CallerMemberName] string methodName = null);

        void Identify(Dictionary<string, string> traits);

        void TrackSystem();

        void TrackException(
            Exception e,
            string note = null,
            Dictionary<string, string> props = null,
            [CallerMemberName] string methodName = null,
            [CallerLineNumber] int lineNumber = 0);

        void TrackFailure(
            string note = null,
            Dictionary<string, string> props = null,
            [CallerMemberName] string methodName = null,
            [CallerLineNumber] int lineNumber = 0);
    }
}
