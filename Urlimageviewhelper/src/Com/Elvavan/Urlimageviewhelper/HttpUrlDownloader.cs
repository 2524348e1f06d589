/*
 * Binds the Java HTTP downloader to .NET with the same two-way pattern as the file downloader,
 * plus a get/set pair for a request-properties callback. Outgoing calls marshal managed arguments
 * into a stack array of JNI values and invoke the Java method by its encoded name and signature.
 * Incoming calls from Java land in the static n_ methods. The connectors named in each Register
 * attribute create those methods' delegates lazily and cache them in static fields.
 */
using System;
using System.Text;

using Android.Runtime;
using Java.Interop;

namespace Com.Elvavan.Urlimageviewhelper {
	[global::Android.Runtime.RegisterAttribute ("com/elvavan/urlimageviewhelper/HttpUrlDownloader", DoNotGenerateAcw = true)]
	public class HttpUrlDownloader : global::Java.Lang.Object, global::Com.Elvavan.Urlimageviewhelper.IUrlDownloader {
		/// <summary>
		/// Keys all class, method and constructor lookups to the Java class name; one table is
		/// shared by every instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/elvavan/urlimageviewhelper/HttpUrlDownloader", typeof (HttpUrlDownloader));

		static Delegate cb_getRequestPropertiesCallback;
		static Delegate cb_setRequestPropertiesCallback_Lcom_elvavan_urlimageviewhelper_UrlImageViewHelper_RequestPropertiesCallback_;
		static Delegate cb_allowCache;
		static Delegate cb_canDownloadUrl_Ljava_lang_String_;
		static Delegate cb_download_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Lcom_elvavan_urlimageviewhelper_UrlDownloader_UrlDownloaderCallback_Ljava_lang_Runnable_;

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
		/// Binds to a Java object that already exists; transfer says whether its reference is taken
		/// over or left with the caller.
		/// </summary>
		protected HttpUrlDownloader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe HttpUrlDownloader () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a peer is already attached, so the wrapper never creates a second
			// Java object for itself.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() lets a managed subclass construct its own Java class. SetHandle takes
			// ownership of the new local reference before FinishCreateInstance completes
			// construction.
			var reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// This is the connector for the getter's registration; its delegate is made on first
		/// request and reused.
		/// </summary>
		static Delegate GetGetRequestPropertiesCallbackHandler ()
		{
			if (cb_getRequestPropertiesCallback == null)
				cb_getRequestPropertiesCallback = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetRequestPropertiesCallback));
			return cb_getRequestPropertiesCallback;
		}

		/// <summary>
		/// Called from Java on a managed subclass. It reads the virtual property and returns a
		/// fresh local reference, which Java owns after the return; a null callback becomes a zero
		/// handle.
		/// </summary>
		static IntPtr n_GetRequestPropertiesCallback (IntPtr jnienv, IntPtr native__this)
		{
			var self = global::Java.Lang.Object.GetObject<HttpUrlDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (self.RequestPropertiesCallback);
		}

		static Delegate GetSetRequestPropertiesCallback_Lcom_elvavan_urlimageviewhelper_UrlImageViewHelper_RequestPropertiesCallback_Handler ()
		{
			if (cb_setRequestPropertiesCallback_Lcom_elvavan_urlimageviewhelper_UrlImageViewHelper_RequestPropertiesCallback_ == null)
				cb_setRequestPropertiesCallback_Lcom_elvavan_urlimageviewhelper_UrlImageViewHelper_RequestPropertiesCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetRequestPropertiesCallback_Lcom_elvavan_urlimageviewhelper_UrlImageViewHelper_RequestPropertiesCallback_));
			return cb_setRequestPropertiesCallback_Lcom_elvavan_urlimageviewhelper_UrlImageViewHelper_RequestPropertiesCallback_;
		}

		/// <summary>
		/// Wraps the borrowed callback handle, null included, and assigns it through the virtual
		/// setter so that an override sees the value.
		/// </summary>
		static void n_SetRequestPropertiesCallback_Lcom_elvavan_urlimageviewhelper_UrlImageViewHelper_RequestPropertiesCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var self = global::Java.Lang.Object.GetObject<HttpUrlDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var callback = global::Java.Lang.Object.GetObject<global::Com.Elvavan.Urlimageviewhelper.UrlImageViewHelper.IRequestPropertiesCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			self.RequestPropertiesCallback = callback;
		}

		/// <summary>
		/// The wrapper keeps no field for this value. Both accessors go to the Java getter and
		/// setter, so a value set from Java is visible here, and the other way round.
		/// </summary>
		public virtual unsafe global::Com.Elvavan.Urlimageviewhelper.UrlImageViewHelper.IRequestPropertiesCallback RequestPropertiesCallback {
			[Register ("getRequestPropertiesCallback", "()Lcom/elvavan/urlimageviewhelper/UrlImageViewHelper$RequestPropertiesCallback;", "GetGetRequestPropertiesCallbackHandler")]
			get {
				// The returned local reference is taken over with TransferLocalRef, so no extra
				// delete is needed; a null result from Java yields null.
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod ("getRequestPropertiesCallback.()Lcom/elvavan/urlimageviewhelper/UrlImageViewHelper$RequestPropertiesCallback;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Elvavan.Urlimageviewhelper.UrlImageViewHelper.IRequestPropertiesCallback> (result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setRequestPropertiesCallback", "(Lcom/elvavan/urlimageviewhelper/UrlImageViewHelper$RequestPropertiesCallback;)V", "GetSetRequestPropertiesCallback_Lcom_elvavan_urlimageviewhelper_UrlImageViewHelper_RequestPropertiesCallback_Handler")]
			set {
				// Null is passed as a zero handle, which Java receives as null. KeepAlive holds
				// the wrapper until the call returns, because only its raw handle crossed over.
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue [1];
					args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setRequestPropertiesCallback.(Lcom/elvavan/urlimageviewhelper/UrlImageViewHelper$RequestPropertiesCallback;)V", this, args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// This is the allowCache connector, with the same lazy, cached delegate as the others.
		/// </summary>
		static Delegate GetAllowCacheHandler ()
		{
			if (cb_allowCache == null)
				cb_allowCache = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_AllowCache));
			return cb_allowCache;
		}

		/// <summary>
		/// The borrowed this handle is resolved to its wrapper and the virtual AllowCache runs, so
		/// a managed override answers Java's call.
		/// </summary>
		static bool n_AllowCache (IntPtr jnienv, IntPtr native__this)
		{
			var self = global::Java.Lang.Object.GetObject<HttpUrlDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return self.AllowCache ();
		}

		[Register ("allowCache", "()Z", "GetAllowCacheHandler")]
		public virtual unsafe bool AllowCache ()
		{
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("allowCache.()Z", this, null);
		}

		static Delegate GetCanDownloadUrl_Ljava_lang_String_Handler ()
		{
			if (cb_canDownloadUrl_Ljava_lang_String_ == null)
				cb_canDownloadUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_Z (n_CanDownloadUrl_Ljava_lang_String_));
			return cb_canDownloadUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// The url comes from a handle Java still owns, so it is copied into a managed string and
		/// not deleted.
		/// </summary>
		static bool n_CanDownloadUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var self = global::Java.Lang.Object.GetObject<HttpUrlDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var url = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return self.CanDownloadUrl (url);
		}

		[Register ("canDownloadUrl", "(Ljava/lang/String;)Z", "GetCanDownloadUrl_Ljava_lang_String_Handler")]
		public virtual unsafe bool CanDownloadUrl (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (native_p0);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("canDownloadUrl.(Ljava/lang/String;)Z", this, args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetDownload_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Lcom_elvavan_urlimageviewhelper_UrlDownloader_UrlDownloaderCallback_Ljava_lang_Runnable_Handler ()
		{
			if (cb_download_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Lcom_elvavan_urlimageviewhelper_UrlDownloader_UrlDownloaderCallback_Ljava_lang_Runnable_ == null)
				cb_download_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Lcom_elvavan_urlimageviewhelper_UrlDownloader_UrlDownloaderCallback_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLLLL_V (n_Download_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Lcom_elvavan_urlimageviewhelper_UrlDownloader_UrlDownloaderCallback_Ljava_lang_Runnable_));
			return cb_download_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Lcom_elvavan_urlimageviewhelper_UrlDownloader_UrlDownloaderCallback_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Rebuilds context, url, filename, callback and completion from borrowed handles, in the
		/// order of the Java signature, then dispatches virtually.
		/// </summary>
		static void n_Download_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Lcom_elvavan_urlimageviewhelper_UrlDownloader_UrlDownloaderCallback_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
		{
			var self = global::Java.Lang.Object.GetObject<HttpUrlDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			var url = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			var filename = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			var callback = global::Java.Lang.Object.GetObject<global::Com.Elvavan.Urlimageviewhelper.IUrlDownloaderUrlDownloaderCallback> (native_p3, JniHandleOwnership.DoNotTransfer);
			var completion = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p4, JniHandleOwnership.DoNotTransfer);
			self.Download (context, url, filename, callback, completion);
		}

		[Register ("download", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lcom/elvavan/urlimageviewhelper/UrlDownloader$UrlDownloaderCallback;Ljava/lang/Runnable;)V", "GetDownload_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Lcom_elvavan_urlimageviewhelper_UrlDownloader_UrlDownloaderCallback_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void Download (global::Android.Content.Context p0, string p1, string p2, global::Com.Elvavan.Urlimageviewhelper.IUrlDownloaderUrlDownloaderCallback p3, global::Java.Lang.IRunnable p4)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [5];
				args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				args [1] = new JniArgumentValue (native_p1);
				args [2] = new JniArgumentValue (native_p2);
				args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				args [4] = new JniArgumentValue ((p4 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("download.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lcom/elvavan/urlimageviewhelper/UrlDownloader$UrlDownloaderCallback;Ljava/lang/Runnable;)V", this, args);
			} finally {
				// Frees the two strings created here and keeps the three passed wrappers reachable
				// until the call is done. The wrapped handles themselves are not deleted, as they
				// still belong to those wrappers.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
				global::System.GC.KeepAlive (p4);
			}
		}
	}
}
