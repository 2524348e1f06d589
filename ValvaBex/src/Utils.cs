namespace ValvaBex
{
    using System;

    public static class Utils
    {
        /// <summary>
        /// The app's platform code, set by the app at start-up before anything reads it.
        /// </summary>
        public static Lazy<INativeMethods> NativeMethods { get; set; }
    }
}
