// Stand-in for the Java.Interop part of Mono.Android, which no package here has: a binding's peer
// members create and call the Java side through the stand-in references of Android.Runtime.JavaVM.
namespace Java.Interop
{
    using System;
    using Android.Runtime;

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            this.Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    /// <summary>
    /// Java.Interop's JniArgumentValue can carry a boolean, a number or an object reference. This
    /// stub holds only an IntPtr, so every argument passed through these members must be a handle
    /// that JavaVM.Deref can resolve.
    /// </summary>
    public struct JniArgumentValue
    {
        internal readonly IntPtr Value;

        public JniArgumentValue(IntPtr value)
        {
            this.Value = value;
        }
    }

    /// <summary>
    /// A Java class; its PeerReference is a reference to the class itself.
    /// </summary>
    public class JniType
    {
        public JniType(string name)
        {
            this.Name = name;
            this.PeerReference = new JniObjectReference(JavaVM.NewRef(this));
        }

        public string Name { get; }

        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            this.JniPeerType = new JniType(jniPeerTypeName);
            this.ManagedPeerType = managedPeerType;
            this.InstanceMethods = new JniInstanceMethods(this);
            this.StaticMethods = new JniStaticMethods(this);
        }

        public JniType JniPeerType { get; }

        public Type ManagedPeerType { get; }

        public JniInstanceMethods InstanceMethods { get; }

        public JniStaticMethods StaticMethods { get; }
    }

    public sealed unsafe class JniInstanceMethods
    {
        private readonly JniPeerMembers members;

        internal JniInstanceMethods(JniPeerMembers members)
        {
            this.members = members;
        }

        /// <summary>
        /// Makes the stand-in Java instance of the class these members were made with.
        /// </summary>
        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
        {
            Type javaClass = JavaVM.FindClass(this.members.JniPeerType.Name);
            object instance = Activator.CreateInstance(javaClass, JavaVM.Arguments(constructorSignature, (IntPtr*)parameters));
            return new JniObjectReference(JavaVM.NewRef(instance));
        }

        /// <summary>
        /// The stand-in instance is whole once StartCreateInstance has made it.
        /// </summary>
        public void FinishCreateInstance(string constructorSignature, Java.Lang.Object self, JniArgumentValue* parameters)
        {
        }

        public bool InvokeVirtualBooleanMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
        {
            return (bool)this.Invoke(encodedMember, self, parameters);
        }

        public void InvokeVirtualVoidMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
        {
            this.Invoke(encodedMember, self, parameters);
        }

        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
        {
            return new JniObjectReference(JavaVM.NewRef(this.Invoke(encodedMember, self, parameters)));
        }

        private object Invoke(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
        {
            object target = JavaVM.Deref(self.Handle);
            return JavaVM.Call(target.GetType(), target, encodedMember, JavaVM.Arguments(encodedMember, (IntPtr*)parameters));
        }
    }

    public sealed unsafe class JniStaticMethods
    {
        private readonly JniPeerMembers members;

        internal JniStaticMethods(JniPeerMembers members)
        {
            this.members = members;
        }

        public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
        {
            Type javaClass = JavaVM.FindClass(this.members.JniPeerType.Name);
            object result = JavaVM.Call(javaClass, null, encodedMember, JavaVM.Arguments(encodedMember, (IntPtr*)parameters));
            return new JniObjectReference(JavaVM.NewRef(result));
        }
    }
}
