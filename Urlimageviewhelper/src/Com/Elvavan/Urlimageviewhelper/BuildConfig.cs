/*
 * Mirrors the library's Java build-configuration class as managed constants, with each Register
 * attribute naming the Java field that a constant stands for.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Elvavan.Urlimageviewhelper
{
	[Register("com/elvavan/urlimageviewhelper/BuildConfig", DoNotGenerateAcw = true)]
	public sealed class BuildConfig : Java.Lang.Object
	{
		/// <summary>
		/// Because these are const, their values are copied into calling code when it is built and
		/// are never read from Java at run time.
		/// </summary>
		[Register("APPLICATION_ID")]
		public const string ApplicationId = "com.elvavan.urlimageviewhelper";

		[Register("BUILD_TYPE")]
		public const string BuildType = "release";

		[Register("DEBUG")]
		public const bool Debug = false;

		[Register("FLAVOR")]
		public const string Flavor = "";

		[Register("VERSION_CODE")]
		public const int VersionCode = 104;

		[Register("VERSION_NAME")]
		public const string VersionName = "";

		static readonly JniPeerMembers _members = new XAPeerMembers("com/elvavan/urlimageviewhelper/BuildConfig", typeof(BuildConfig));

		internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		public override JniPeerMembers JniPeerMembers => _members;

		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override Type ThresholdType => _members.ManagedPeerType;

		internal BuildConfig(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Skips creation when a Java handle already exists. Otherwise it creates the Java
		/// instance, takes ownership of its reference and runs the no-argument constructor.
		/// </summary>
		[Register(".ctor", "()V", "")]
		public unsafe BuildConfig()
			: base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "()V";
			if (Handle != IntPtr.Zero)
				return;
			JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), null);
			SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance(signature, this, null);
		}
	}
}
