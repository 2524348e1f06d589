// Stand-in for the Android.Runtime part of Mono.Android, which no package here has: only the types
// and members that the DroidIonBinding binding uses, working on the stand-in references of JavaVM.
namespace Android.Runtime
{
    using System;
    using System.IO;

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            this.Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
            : this(name)
        {
            this.Signature = signature;
            this.Connector = connector;
        }

        public string Name { get; }

        public string Signature { get; }

        /// <summary>
        /// "Handler" or "Handler:Type, Assembly": the static method that gives the delegate through
        /// which the Java side calls the managed method.
        /// </summary>
        public string Connector { get; }

        public bool DoNotGenerateAcw { get; set; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    public interface IJavaObject
    {
        IntPtr Handle { get; }
    }

    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType)
            : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// The stand-in calls the marshal method as it is; exceptions reach the Java side's caller.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }

    public struct JValue
    {
        internal readonly IntPtr Value;

        public JValue(IntPtr value)
        {
            this.Value = value;
        }
    }

    public static class InputStreamInvoker
    {
        /// <summary>
        /// The handle stands for the Java-side stream itself.
        /// </summary>
        public static Stream FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            return (Stream)JavaVM.Take(handle, transfer);
        }
    }

    public static class InputStreamAdapter
    {
        public static IntPtr ToLocalJniHandle(Stream value)
        {
            return JavaVM.NewRef(value);
        }
    }

    public static class JNIEnv
    {
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz)
        {
            string className = ((Java.Interop.JniType)JavaVM.Deref(clazz)).Name;
            return Array.IndexOf(JavaVM.ClassNames(JavaVM.Deref(obj).GetType()), className) >= 0;
        }

        public static string GetClassNameFromInstance(IntPtr obj)
        {
            return JavaVM.ClassNames(JavaVM.Deref(obj).GetType())[0].Replace('/', '.');
        }

        public static IntPtr GetObjectClass(IntPtr obj)
        {
            return JavaVM.NewRef(new Java.Interop.JniType(JavaVM.ClassNames(JavaVM.Deref(obj).GetType())[0]));
        }

        public static IntPtr NewGlobalRef(IntPtr reference)
        {
            return JavaVM.NewRef(JavaVM.Deref(reference));
        }

        public static void DeleteGlobalRef(IntPtr reference)
        {
            JavaVM.DeleteRef(reference);
        }

        public static void DeleteLocalRef(IntPtr reference)
        {
            JavaVM.DeleteRef(reference);
        }

        public static IntPtr NewString(string text)
        {
            return JavaVM.NewRef(text);
        }

        public static string GetString(IntPtr reference, JniHandleOwnership transfer)
        {
            return (string)JavaVM.Take(reference, transfer);
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null ? IntPtr.Zero : JavaVM.NewRef(JavaVM.Deref(value.Handle));
        }

        /// <summary>
        /// A method id is a reference to the encoded member, "name.signature".
        /// </summary>
        public static IntPtr GetMethodID(IntPtr clazz, string name, string signature)
        {
            return JavaVM.NewRef(name + "." + signature);
        }

        public static unsafe void CallVoidMethod(IntPtr obj, IntPtr methodId, JValue* args)
        {
            string member = (string)JavaVM.Deref(methodId);
            object target = JavaVM.Deref(obj);
            JavaVM.Call(target.GetType(), target, member, JavaVM.Arguments(member, (IntPtr*)args));
        }
    }
}
