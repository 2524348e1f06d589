/*
 * Wraps a Java URL-downloader class so managed code can call it and managed subclasses can
 * override it. Outgoing calls turn their arguments into JNI values and invoke the Java method
 * through the shared _members table, keyed by "name.signature". Incoming Java calls arrive at the
 * n_ methods, which wrap the raw handles and call the virtual managed method. Each Register
 * attribute names the handler getter that supplies the callback delegate for that method.
 */
using System;
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace Com.Elvavan.Urlimageviewhelper
{
	/// <summary>
	/// The Java class already exists, so DoNotGenerateAcw stops a second Java wrapper class from
	/// being produced for this type.
	/// </summary>
	[Register("com/elvavan/urlimageviewhelper/AssetUrlDownloader", DoNotGenerateAcw = true)]
	public class AssetUrlDownloader : Java.Lang.Object, IUrlDownloader
	{
		/// <summary>
		/// Lookup table for this Java class; every method call and instance creation below goes
		/// through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("com/elvavan/urlimageviewhelper/AssetUrlDownloader", typeof(AssetUrlDownloader));

		/// <summary>
		/// Callback delegates, each built once on first request by its getter and reused after
		/// that.
		/// </summary>
		static Delegate cb_allowCache;
		static Delegate cb_canDownloadUrl;
		static Delegate cb_download;

		internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		public override JniPeerMembers JniPeerMembers => _members;

		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override Type ThresholdType => _members.ManagedPeerType;

		protected AssetUrlDownloader(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		[Register(".ctor", "()V", "")]
		public unsafe AssetUrlDownloader()
			: base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "()V";
			// A nonzero handle means the Java object was made first and this managed object is
			// becoming its peer, so a second Java instance must not be created.
			if (Handle != IntPtr.Zero)
				return;
			// GetType() is passed so that a managed subclass is instantiated as its own registered
			// Java class. SetHandle takes over the returned local reference before
			// FinishCreateInstance runs the Java "()V" constructor.
			JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), null);
			SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance(signature, this, null);
		}

		static Delegate GetAllowCacheHandler()
		{
			if (cb_allowCache == null)
				cb_allowCache = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_AllowCache));
			return cb_allowCache;
		}

		/// <summary>
		/// Entry point for calls from Java. DoNotTransfer leaves the reference with the caller, and
		/// the virtual AllowCache is called so that a managed override runs.
		/// </summary>
		static bool n_AllowCache(IntPtr jnienv, IntPtr native__this)
		{
			var self = GetObject<AssetUrlDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return self.AllowCache();
		}

		[Register("allowCache", "()Z", "GetAllowCacheHandler")]
		public virtual unsafe bool AllowCache()
		{
			return _members.InstanceMethods.InvokeVirtualBooleanMethod("allowCache.()Z", this, null);
		}

		static Delegate GetCanDownloadUrl_Ljava_lang_String_Handler()
		{
			if (cb_canDownloadUrl == null)
				cb_canDownloadUrl = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_Z(n_CanDownloadUrl_Ljava_lang_String_));
			return cb_canDownloadUrl;
		}

		static bool n_CanDownloadUrl_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var self = GetObject<AssetUrlDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string url = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			return self.CanDownloadUrl(url);
		}

		[Register("canDownloadUrl", "(Ljava/lang/String;)Z", "GetCanDownloadUrl_Ljava_lang_String_Handler")]
		public virtual unsafe bool CanDownloadUrl(string p0)
		{
			// NewString makes a local JNI reference. The finally block deletes it even when the
			// Java call throws, so repeated calls do not pile up local references.
			IntPtr nativeUrl = JNIEnv.NewString(p0);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(nativeUrl);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod("canDownloadUrl.(Ljava/lang/String;)Z", this, args);
			} finally {
				JNIEnv.DeleteLocalRef(nativeUrl);
			}
		}

		static Delegate GetDownload_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Lcom_elvavan_urlimageviewhelper_UrlDownloader_UrlDownloaderCallback_Ljava_lang_Runnable_Handler()
		{
			if (cb_download == null)
				cb_download = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLLLLL_V(n_Download));
			return cb_download;
		}

		static void n_Download(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
		{
			var self = GetObject<AssetUrlDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var context = GetObject<Context>(native_p0, JniHandleOwnership.DoNotTransfer);
			string url = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
			string filename = JNIEnv.GetString(native_p2, JniHandleOwnership.DoNotTransfer);
			var callback = GetObject<IUrlDownloaderUrlDownloaderCallback>(native_p3, JniHandleOwnership.DoNotTransfer);
			var completion = GetObject<Java.Lang.IRunnable>(native_p4, JniHandleOwnership.DoNotTransfer);
			self.Download(context, url, filename, callback, completion);
		}

		[Register("download", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lcom/elvavan/urlimageviewhelper/UrlDownloader$UrlDownloaderCallback;Ljava/lang/Runnable;)V", "GetDownload_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Lcom_elvavan_urlimageviewhelper_UrlDownloader_UrlDownloaderCallback_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void Download(Context p0, string p1, string p2, IUrlDownloaderUrlDownloaderCallback p3, Java.Lang.IRunnable p4)
		{
			IntPtr nativeUrl = JNIEnv.NewString(p1);
			IntPtr nativeFilename = JNIEnv.NewString(p2);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[5];
				// A null managed argument is passed as a zero handle, which Java sees as null. The
				// interface arguments are cast to Java.Lang.Object to reach their handle, so an
				// implementation not derived from it throws InvalidCastException.
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				args[1] = new JniArgumentValue(nativeUrl);
				args[2] = new JniArgumentValue(nativeFilename);
				args[3] = new JniArgumentValue(p3 == null ? IntPtr.Zero : ((Java.Lang.Object)p3).Handle);
				args[4] = new JniArgumentValue(p4 == null ? IntPtr.Zero : ((Java.Lang.Object)p4).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod("download.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lcom/elvavan/urlimageviewhelper/UrlDownloader$UrlDownloaderCallback;Ljava/lang/Runnable;)V", this, args);
			} finally {
				JNIEnv.DeleteLocalRef(nativeUrl);
				JNIEnv.DeleteLocalRef(nativeFilename);
				// KeepAlive holds the wrappers until the Java call returns, so they cannot be
				// collected and release their handles while Java still uses them.
				GC.KeepAlive(p0);
				GC.KeepAlive(p3);
				GC.KeepAlive(p4);
			}
		}
	}
}
