// Stand-in for the Segment client's static entry point, which NuGet does not serve here. It makes
// a local Client that keeps each message in place of sending it; nothing goes on the network.
namespace Segment
{
    public static class Analytics
    {
        public static Client Client { get; private set; }

        public static void Initialize(string writeKey)
        {
            Client = new Client(writeKey);
        }
    }
}
