// Stand-in for the App Center client, which NuGet does not serve here, and for its service: Start
// records the app secret and the services it starts; nothing goes on the network.
namespace Microsoft.AppCenter
{
    using System;
    using System.Collections.Generic;

    public static class AppCenter
    {
        public static string AppSecret { get; private set; }

        public static List<Type> StartedServices { get; } = new List<Type>();

        public static void Start(string appSecret, params Type[] services)
        {
            AppSecret = appSecret;
            StartedServices.AddRange(services);
        }
    }
}
