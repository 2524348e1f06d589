// Stand-in for Java.Lang in Mono.Android, which no package here has: Object ties a managed peer to
// its Java side through the stand-in references of Android.Runtime.JavaVM.
namespace Java.Lang
{
    using System;
    using System.Reflection;
    using Android.Runtime;
    using Java.Interop;

    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IDisposable
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        /// <summary>
        /// A managed object made this way is its own Java side, as a callback, a Runnable or an
        /// Activity is.
        /// </summary>
        public Object()
        {
            this.SetHandle(JavaVM.NewRef(this), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Wraps an existing Java-side object; a zero handle leaves the peer without one until
        /// SetHandle.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
            {
                this.SetHandle(handle, transfer);
            }
        }

        public IntPtr Handle { get; private set; }

        public virtual JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected virtual Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// The managed peer of the object a handle refers to. A Java-side object that has none gets
        /// one, once, through T's (IntPtr, JniHandleOwnership) constructor.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer)
            where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }

            Object peer = JavaVM.PeerOf(JavaVM.Deref(handle));
            if (peer == null)
            {
                BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
                return (T)Activator.CreateInstance(typeof(T), flags, null, new object[] { handle, transfer }, null);
            }

            JavaVM.Take(handle, transfer);
            return (T)(object)peer;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer)
            where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.Handle == IntPtr.Zero)
            {
                return;
            }

            JavaVM.SetPeer(JavaVM.Deref(this.Handle), null);
            JavaVM.DeleteRef(this.Handle);
            this.Handle = IntPtr.Zero;
        }

        /// <summary>
        /// Keeps a reference of its own: one handed over is taken as it is, any other is copied.
        /// </summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            object target = JavaVM.Deref(value);
            this.Handle = transfer == JniHandleOwnership.DoNotTransfer ? JavaVM.NewRef(target) : value;
            JavaVM.SetPeer(target, this);
        }
    }

    [Register("java/lang/Runnable")]
    public interface IRunnable : IJavaObject
    {
        [Register("run", "()V", "GetRunHandler:Java.Lang.IRunnableInvoker, Android")]
        void Run();
    }

    /// <summary>
    /// The handler through which the Java side runs a managed Runnable.
    /// </summary>
    internal static class IRunnableInvoker
    {
        private static Delegate cb_run;

        private static Delegate GetRunHandler()
        {
            if (cb_run == null)
            {
                cb_run = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_Run));
            }

            return cb_run;
        }

        private static void n_Run(IntPtr jnienv, IntPtr native__this)
        {
            Object.GetObject<IRunnable>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Run();
        }
    }
}
