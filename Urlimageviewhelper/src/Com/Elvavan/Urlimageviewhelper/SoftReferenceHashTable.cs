using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Elvavan.Urlimageviewhelper {
	/// <summary>
	/// Managed peer of the Java SoftReferenceHashTable, the base of DrawableCache.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/elvavan/urlimageviewhelper/SoftReferenceHashTable", DoNotGenerateAcw = true)]
	public class SoftReferenceHashTable : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/elvavan/urlimageviewhelper/SoftReferenceHashTable", typeof (SoftReferenceHashTable));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object for the runtime and for DrawableCache; creates none.
		/// </summary>
		protected SoftReferenceHashTable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
