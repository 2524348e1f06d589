// Stand-in for the Android types of Mono.Android that the binding and AppCenterWrap name, which no
// package here has. Each is a plain Java.Lang.Object, its own Java side.
namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
    }
}

namespace Android.App
{
    public class Application : Android.Content.Context
    {
    }

    public class Activity : Android.Content.Context
    {
    }
}

namespace Android.Widget
{
    public class ImageView : Java.Lang.Object
    {
    }
}

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
    }
}
