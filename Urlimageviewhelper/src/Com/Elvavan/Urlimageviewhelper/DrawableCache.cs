/*
 * Wraps the Java singleton cache type so managed code can reach its one shared instance. The
 * wrapper holds no state of its own, and every call goes through the peer members, which are keyed
 * by the Java class name.
 */
using Java.Interop;

namespace Com.Elvavan.Urlimageviewhelper
{
	[global::Android.Runtime.RegisterAttribute ("com/elvavan/urlimageviewhelper/DrawableCache", DoNotGenerateAcw = true)]
	public sealed class DrawableCache : global::Com.Elvavan.Urlimageviewhelper.SoftReferenceHashTable
	{
		static readonly JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/elvavan/urlimageviewhelper/DrawableCache", typeof (DrawableCache));

		internal static global::System.IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal DrawableCache (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each read calls the static Java getInstance again rather than caching a wrapper. The
		/// returned local reference is handed to the wrapper lookup with TransferLocalRef, so the
		/// binding layer takes it over and releases it.
		/// </summary>
		public static unsafe global::Com.Elvavan.Urlimageviewhelper.DrawableCache Instance {
			[global::Android.Runtime.RegisterAttribute ("getInstance", "()Lcom/elvavan/urlimageviewhelper/DrawableCache;", "")]
			get {
				var result = _members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/elvavan/urlimageviewhelper/DrawableCache;", null);
				return global::Java.Lang.Object.GetObject<global::Com.Elvavan.Urlimageviewhelper.DrawableCache> (result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
