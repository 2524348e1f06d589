/*
 * Lets managed code call, or override, a Java downloader for content URLs. AllowCache,
 * CanDownloadUrl and Download each convert their arguments to JNI values and call the Java method
 * through _members. Java calls come back through the n_ methods, which wrap the raw pointers and
 * dispatch to the virtual managed member. The callback delegates are made lazily by the handler
 * getters named in each Register attribute.
 */
using System;
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace Com.Elvavan.Urlimageviewhelper
{
	/// <summary>
	/// DoNotGenerateAcw is set because the Java class already exists in the bound library.
	/// </summary>
	[Register("com/elvavan/urlimageviewhelper/ContentUrlDownloader", DoNotGenerateAcw = true)]
	public class ContentUrlDownloader : Java.Lang.Object, IUrlDownloader
	{
		/// <summary>
		/// Resolves Java methods by "name.signature" strings for this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("com/elvavan/urlimageviewhelper/ContentUrlDownloader", typeof(ContentUrlDownloader));

		/// <summary>
		/// Null until their getter first runs, then reused for every later registration request.
		/// </summary>
		static Delegate cb_allowCache;
		static Delegate cb_canDownloadUrl;
		static Delegate cb_download;

		internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		public override JniPeerMembers JniPeerMembers => _members;

		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Wraps an existing Java object without creating a new one.
		/// </summary>
		protected ContentUrlDownloader(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		[Register(".ctor", "()V", "")]
		public unsafe ContentUrlDownloader()
			: base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If Handle is already set, the Java side created this object, and constructing again
			// would make a duplicate peer.
			const string signature = "()V";
			if (Handle != IntPtr.Zero)
				return;
			// The runtime type is used so that subclasses map to their own Java class. SetHandle
			// then owns the local reference, and FinishCreateInstance invokes the Java
			// constructor.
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

		static bool n_AllowCache(IntPtr jnienv, IntPtr native__this)
		{
			// Finds or creates the managed wrapper for the Java receiver without taking its
			// reference.
			var self = GetObject<ContentUrlDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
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
			var self = GetObject<ContentUrlDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string url = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			return self.CanDownloadUrl(url);
		}

		[Register("canDownloadUrl", "(Ljava/lang/String;)Z", "GetCanDownloadUrl_Ljava_lang_String_Handler")]
		public virtual unsafe bool CanDownloadUrl(string p0)
		{
			// The local string reference is deleted in finally, on success or exception.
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

		/// <summary>
		/// Converts each raw JNI pointer to its managed form in signature order, then calls the
		/// virtual Download.
		/// </summary>
		static void n_Download(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
		{
			var self = GetObject<ContentUrlDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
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
				// The Context and interface arguments pass their own handles, or zero for null.
				// The two strings use the local references made above.
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				args[1] = new JniArgumentValue(nativeUrl);
				args[2] = new JniArgumentValue(nativeFilename);
				args[3] = new JniArgumentValue(p3 == null ? IntPtr.Zero : ((Java.Lang.Object)p3).Handle);
				args[4] = new JniArgumentValue(p4 == null ? IntPtr.Zero : ((Java.Lang.Object)p4).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod("download.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lcom/elvavan/urlimageviewhelper/UrlDownloader$UrlDownloaderCallback;Ljava/lang/Runnable;)V", this, args);
			} finally {
				JNIEnv.DeleteLocalRef(nativeUrl);
				JNIEnv.DeleteLocalRef(nativeFilename);
				// Prevents the managed wrappers from being finalized while Java is still running
				// with their handles.
				GC.KeepAlive(p0);
				GC.KeepAlive(p3);
				GC.KeepAlive(p4);
			}
		}
	}
}
