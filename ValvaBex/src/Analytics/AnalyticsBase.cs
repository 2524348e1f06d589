namespace ValvaBex.Analytics
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using ValvaBex;

    /// <summary>
    /// Shared base of the analytics wrappers: each wrapper sends through its own client, and the
    /// system event is built here from what the app's INativeMethods tells.
    /// </summary>
    public abstract class AnalyticsBase : IAnalyticsWrap
    {
        public abstract void Setup(string secret);

        public abstract void Track(string eventName, Dictionary<string, string> props, [CallerMemberName] string methodName = null);

        public abstract void Track(string eventName, [CallerMemberName] string methodName = null);

        public abstract void Identify(Dictionary<string, string> traits);

        public abstract void TrackException(
            Exception e,
            string note = null,
            Dictionary<string, string> props = null,
            [CallerMemberName] string methodName = null,
            [CallerLineNumber] int lineNumber = 0);

        public abstract void TrackFailure(
            string note = null,
            Dictionary<string, string> props = null,
            [CallerMemberName] string methodName = null,
            [CallerLineNumber] int lineNumber = 0);

        /// <summary>
        /// Sends one "System" event through the wrapper's Track, read from Utils.NativeMethods.
        /// </summary>
        public void TrackSystem()
        {
            INativeMethods native = Utils.NativeMethods.Value;
            Dictionary<string, string> props = new Dictionary<string, string>
            {
                { "AppVersion", native.GetAppVersion() },
                { "SystemVersion", native.GetSystemVersion() },
                { "DeviceManufacturerAndModel", native.GetDeviceManufactuererAndModel() },
                { "ScreenWidthPx", native.GetScreenWidthPx().ToString() },
                { "ScreenHeightPx", native.GetScreenHeightPx().ToString() },
            };

            this.Track("System", props);
        }
    }
}
