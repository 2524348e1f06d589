// Stand-in for the Segment client's model types: Properties and Traits are the payloads, and
// Message is what the stand-in Client keeps of each call in place of sending it.
namespace Segment.Model
{
    using System.Collections.Generic;

    public class Properties : Dictionary<string, object>
    {
    }

    public class Traits : Dictionary<string, object>
    {
    }

    public class Message
    {
        public Message(string type, string userId, string eventName, Dictionary<string, object> properties)
        {
            this.Type = type;
            this.UserId = userId;
            this.Event = eventName;
            this.Properties = properties;
        }

        public string Type { get; }

        public string UserId { get; }

        public string Event { get; }

        /// <summary>
        /// The properties of a track, or the traits of an identify.
        /// </summary>
        public Dictionary<string, object> Properties { get; }
    }
}
