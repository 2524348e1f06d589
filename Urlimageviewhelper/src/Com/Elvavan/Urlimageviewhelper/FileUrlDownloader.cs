/*
 * Binds the Java file downloader to .NET in both directions. Managed calls such as CanDownloadUrl
 * turn their arguments into JNI values and invoke the Java method by its encoded name and
 * signature through the shared peer members. Calls from Java into a managed subclass that
 * overrides a method take the reverse path. The runtime asks the connector named in the Register
 * attribute for a delegate, and that delegate's static n_ method rebuilds managed arguments from
 * raw handles and calls the virtual method. Each delegate is built on first request and then
 * reused from its static field.
 */
using System;
using System.Text;

using Android.Runtime;
using Java.Interop;

namespace Com.Elvavan.Urlimageviewhelper {
	[global::Android.Runtime.RegisterAttribute ("com/elvavan/urlimageviewhelper/FileUrlDownloader", DoNotGenerateAcw = true)]
	public class FileUrlDownloader : global::Java.Lang.Object, global::Com.Elvavan.Urlimageviewhelper.IUrlDownloader {
		/// <summary>
		/// All members resolve their JNI class, method and constructor IDs through this table,
		/// keyed by the Java class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/elvavan/urlimageviewhelper/FileUrlDownloader", typeof (FileUrlDownloader));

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
		/// Binds to a Java object that already exists; transfer decides whether the wrapper takes
		/// over the given reference or leaves it with the caller.
		/// </summary>
		protected FileUrlDownloader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe FileUrlDownloader () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java peer is already attached, so creating another would
			// leave two Java objects behind one wrapper.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() lets a managed subclass create an instance of its own Java class
			// rather than this one. SetHandle takes over the returned local reference before
			// FinishCreateInstance completes construction.
			var reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// This is the connector named in the allowCache registration; it builds the marshaling
		/// delegate on first request and returns the cached one afterward.
		/// </summary>
		static Delegate GetAllowCacheHandler ()
		{
			if (cb_allowCache == null)
				cb_allowCache = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_AllowCache));
			return cb_allowCache;
		}

		/// <summary>
		/// Entry point when Java calls allowCache on a managed object. The this handle is only
		/// borrowed (DoNotTransfer), its wrapper is looked up, and the virtual method runs, which
		/// may be a managed override.
		/// </summary>
		static bool n_AllowCache (IntPtr jnienv, IntPtr native__this)
		{
			var self = global::Java.Lang.Object.GetObject<FileUrlDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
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
		/// The Java string argument is copied into a managed string; the reference still belongs to
		/// the Java caller, so it is not released here.
		/// </summary>
		static bool n_CanDownloadUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var self = global::Java.Lang.Object.GetObject<FileUrlDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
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
		/// Rebuilds all five managed arguments from borrowed handles before dispatching. The
		/// callback and completion arrive as interface wrappers for whatever Java objects were
		/// passed.
		/// </summary>
		static void n_Download_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Lcom_elvavan_urlimageviewhelper_UrlDownloader_UrlDownloaderCallback_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
		{
			var self = global::Java.Lang.Object.GetObject<FileUrlDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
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
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				// Only raw handles reached Java, so the wrappers are kept reachable until the call
				// returns. Otherwise the collector could finalize one and release its handle
				// mid-call.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
				global::System.GC.KeepAlive (p4);
			}
		}
	}
}
