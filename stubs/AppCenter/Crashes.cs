// Stand-in for App Center's Crashes service: only the service type that AppCenter.Start names.
namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}
