// Stand-in for the Java VM behind Mono.Android: a handle is a reference to a Java-side object (a
// string, a stream, an instance of a stand-in Java class, or a managed Java.Lang.Object that is its
// own Java side), and Call runs a Java method on such an object.
namespace Android.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Threading;

    internal static class JavaVM
    {
        private static readonly Dictionary<IntPtr, object> References = new Dictionary<IntPtr, object>();
        private static readonly ConditionalWeakTable<object, Java.Lang.Object> Peers = new ConditionalWeakTable<object, Java.Lang.Object>();
        private static long lastHandle;

        public static IntPtr NewRef(object target)
        {
            if (target == null)
            {
                return IntPtr.Zero;
            }

            IntPtr handle = new IntPtr(Interlocked.Increment(ref lastHandle));
            lock (References)
            {
                References.Add(handle, target);
            }

            return handle;
        }

        public static object Deref(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }

            lock (References)
            {
                return References[handle];
            }
        }

        public static void DeleteRef(IntPtr handle)
        {
            lock (References)
            {
                References.Remove(handle);
            }
        }

        /// <summary>
        /// Reads a reference, and deletes it when its ownership is handed over.
        /// </summary>
        public static object Take(IntPtr handle, JniHandleOwnership transfer)
        {
            object target = Deref(handle);
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                DeleteRef(handle);
            }

            return target;
        }

        public static Java.Lang.Object PeerOf(object target)
        {
            Java.Lang.Object peer;
            return Peers.TryGetValue(target, out peer) ? peer : null;
        }

        public static void SetPeer(object target, Java.Lang.Object peer)
        {
            Peers.Remove(target);
            if (peer != null)
            {
                Peers.Add(target, peer);
            }
        }

        /// <summary>
        /// A type's Java class names: its Register name, or its own name for a stand-in Java class,
        /// then those of its base classes and interfaces.
        /// </summary>
        public static string[] ClassNames(Type type)
        {
            return Supertypes(type)
                .Select(t => t.GetCustomAttribute<RegisterAttribute>()?.Name ?? t.FullName.Replace('.', '/').Replace('+', '$'))
                .ToArray();
        }

        /// <summary>
        /// The stand-in Java class of a name such as "com/elvavan/urlimageviewhelper/DrawableCache";
        /// a class that isn't there throws, as Java's NoClassDefFoundError would.
        /// </summary>
        public static Type FindClass(string className)
        {
            return typeof(JavaVM).Assembly.GetType(className.Replace('/', '.').Replace('$', '+'), true);
        }

        public static int ParameterCount(string encodedMember)
        {
            int count = 0;
            for (int i = encodedMember.IndexOf('(') + 1; encodedMember[i] != ')'; i++)
            {
                while (encodedMember[i] == '[')
                {
                    i++;
                }

                if (encodedMember[i] == 'L')
                {
                    i = encodedMember.IndexOf(';', i);
                }

                count++;
            }

            return count;
        }

        /// <summary>
        /// The objects that the encoded member's arguments refer to. JValue and JniArgumentValue
        /// each hold one reference, so both are read as an array of handles.
        /// </summary>
        public static unsafe object[] Arguments(string encodedMember, IntPtr* values)
        {
            object[] arguments = new object[ParameterCount(encodedMember)];
            for (int i = 0; i < arguments.Length; i++)
            {
                arguments[i] = Deref(values[i]);
            }

            return arguments;
        }

        /// <summary>
        /// Runs the Java method that an encoded member such as "canDownloadUrl.(Ljava/lang/String;)Z"
        /// names, on a target or, with none, statically on the type. A managed object's method is
        /// reached as Android reaches it: through the handler its Register connector names.
        /// </summary>
        public static object Call(Type type, object target, string encodedMember, object[] args)
        {
            int dot = encodedMember.IndexOf('.');
            string name = encodedMember.Substring(0, dot);
            string signature = encodedMember.Substring(dot + 1);

            Java.Lang.Object peer = target as Java.Lang.Object;
            if (peer != null)
            {
                return CallManaged(peer, name, signature, args);
            }

            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new MissingMethodException(type.FullName, encodedMember);
            }

            return Invoke(() => method.Invoke(target, args));
        }

        private static object CallManaged(Java.Lang.Object peer, string name, string signature, object[] args)
        {
            MethodInfo method = Supertypes(peer.GetType())
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                .FirstOrDefault(m => m.GetCustomAttribute<RegisterAttribute>()?.Name == name
                    && m.GetCustomAttribute<RegisterAttribute>().Signature == signature);
            if (method == null)
            {
                throw new MissingMethodException(peer.GetType().FullName, name + "." + signature);
            }

            string[] connector = method.GetCustomAttribute<RegisterAttribute>().Connector.Split(new[] { ':' }, 2);
            Type handlerType = connector.Length > 1 ? Type.GetType(connector[1], true) : method.DeclaringType;
            Delegate handler = (Delegate)handlerType
                .GetMethod(connector[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, null);

            object[] handles = new object[args.Length + 2];
            handles[0] = IntPtr.Zero;
            handles[1] = NewRef(peer);
            for (int i = 0; i < args.Length; i++)
            {
                handles[i + 2] = NewRef(args[i]);
            }

            try
            {
                object result = Invoke(() => handler.DynamicInvoke(handles));
                return result is IntPtr ? Take((IntPtr)result, JniHandleOwnership.TransferLocalRef) : result;
            }
            finally
            {
                foreach (object handle in handles.Skip(1))
                {
                    DeleteRef((IntPtr)handle);
                }
            }
        }

        /// <summary>
        /// The type, its base classes, then its interfaces.
        /// </summary>
        private static IEnumerable<Type> Supertypes(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                yield return t;
            }

            foreach (Type t in type.GetInterfaces())
            {
                yield return t;
            }
        }

        private static object Invoke(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
