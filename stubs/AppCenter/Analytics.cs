// Stand-in for App Center's Analytics service: TrackEvent keeps each event's name and a copy of
// its properties, in order, in Events instead of sending them.
namespace Microsoft.AppCenter.Analytics
{
    using System.Collections.Generic;

    public static class Analytics
    {
        public static List<KeyValuePair<string, Dictionary<string, string>>> Events { get; } =
            new List<KeyValuePair<string, Dictionary<string, string>>>();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            Dictionary<string, string> copy = properties == null
                ? new Dictionary<string, string>()
                : new Dictionary<string, string>(properties);
            Events.Add(new KeyValuePair<string, Dictionary<string, string>>(name, copy));
        }
    }
}
