/*
 * Routes every INativeMethods call through DispatchProxy to fixed answers, so the analytics tests
 * see known device values.
 */
namespace ValvaBex.Tests
{
    using System;
    using System.Reflection;

    /// <summary>
    /// The app's platform code as the tests hand it in: answers the members the analytics read.
    /// </summary>
    public class FakeNativeMethods : DispatchProxy
    {
        public static void Install()
        {
            // Each Install swaps in a new Lazy, so the proxy is made on the first read of
            // Utils.NativeMethods after the test's setup.
            Utils.NativeMethods = new Lazy<INativeMethods>(() => Create<INativeMethods, FakeNativeMethods>());
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            switch (targetMethod.Name)
            {
                case "GetUniqueId": return "device-1";
                case "GetAppVersion": return "2.1";
                case "GetSystemVersion": return "Android 9";
                case "GetDeviceManufactuererAndModel": return "Acme Phone";
                case "GetScreenWidthPx": return 1080;
                case "GetScreenHeightPx": return 1920;
                // Any member not listed throws, naming it, so a test that reaches an unexpected
                // native call fails.
                default: throw new NotSupportedException(targetMethod.Name);
            }
        }
    }
}
