// Stand-in for the Segment client: Track and Identify keep their messages, in order, in Messages
// instead of sending them to the Segment service.
namespace Segment
{
    using System.Collections.Generic;
    using Segment.Model;

    public class Client
    {
        public Client(string writeKey)
        {
            this.WriteKey = writeKey;
        }

        public string WriteKey { get; }

        public List<Message> Messages { get; } = new List<Message>();

        public void Track(string userId, string eventName, Properties properties)
        {
            this.Messages.Add(new Message("track", userId, eventName, properties));
        }

        public void Identify(string userId, Traits traits)
        {
            this.Messages.Add(new Message("identify", userId, null, traits));
        }
    }
}
