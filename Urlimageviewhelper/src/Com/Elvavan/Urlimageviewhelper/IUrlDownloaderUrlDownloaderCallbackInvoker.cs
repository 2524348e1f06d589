/*
 * Lets managed code call a Java object that implements the download-complete callback when no
 * managed class stands behind it. The constructor validates the handle against the interface, then
 * keeps a global reference to the object's own runtime class. OnDownloadComplete resolves its
 * method ID against that class on first use and caches it per instance, and Dispose releases the
 * global reference. Calls from Java into a managed implementation arrive at the static n_ method,
 * which converts the stream and string before calling the interface method.
 */
using System;
using System.Text;

using Android.Runtime;
using Java.Interop;

namespace Com.Elvavan.Urlimageviewhelper {
	[global::Android.Runtime.RegisterAttribute ("com/elvavan/urlimageviewhelper/UrlDownloader$UrlDownloaderCallback", DoNotGenerateAcw = true)]
	internal class IUrlDownloaderUrlDownloaderCallbackInvoker : global::Java.Lang.Object, IUrlDownloaderUrlDownloaderCallback {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/elvavan/urlimageviewhelper/UrlDownloader$UrlDownloaderCallback", typeof (IUrlDownloaderUrlDownloaderCallbackInvoker));

		/// <summary>
		/// Global reference to the wrapped object's concrete class, not the interface. It is valid
		/// from construction until Dispose and is reported as ThresholdClass.
		/// </summary>
		IntPtr class_ref;
		static Delegate cb_onDownloadComplete_Lcom_elvavan_urlimageviewhelper_UrlDownloader_Ljava_io_InputStream_Ljava_lang_String_;
		IntPtr id_onDownloadComplete_Lcom_elvavan_urlimageviewhelper_UrlDownloader_Ljava_io_InputStream_Ljava_lang_String_;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static IUrlDownloaderUrlDownloaderCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IUrlDownloaderUrlDownloaderCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs inside the base constructor call, so an object that does not implement the
			// interface is rejected with InvalidCastException before the wrapper takes over its
			// handle.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.elvavan.urlimageviewhelper.UrlDownloader.UrlDownloaderCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Releases the class global ref and zeroes it, so a repeated Dispose does not delete
			// it twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IUrlDownloaderUrlDownloaderCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local ref that is valid only during the current native
			// call, so it is promoted to a global ref and the local one is deleted at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate GetOnDownloadComplete_Lcom_elvavan_urlimageviewhelper_UrlDownloader_Ljava_io_InputStream_Ljava_lang_String_Handler ()
		{
			if (cb_onDownloadComplete_Lcom_elvavan_urlimageviewhelper_UrlDownloader_Ljava_io_InputStream_Ljava_lang_String_ == null)
				cb_onDownloadComplete_Lcom_elvavan_urlimageviewhelper_UrlDownloader_Ljava_io_InputStream_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLL_V (n_OnDownloadComplete_Lcom_elvavan_urlimageviewhelper_UrlDownloader_Ljava_io_InputStream_Ljava_lang_String_));
			return cb_onDownloadComplete_Lcom_elvavan_urlimageviewhelper_UrlDownloader_Ljava_io_InputStream_Ljava_lang_String_;
		}

		static void n_OnDownloadComplete_Lcom_elvavan_urlimageviewhelper_UrlDownloader_Ljava_io_InputStream_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			var self = global::Java.Lang.Object.GetObject<IUrlDownloaderUrlDownloaderCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var downloader = global::Java.Lang.Object.GetObject<IUrlDownloader> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java InputStream is wrapped as a .NET Stream without taking its reference, which
			// Java still owns.
			var stream = InputStreamInvoker.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			var url = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			self.OnDownloadComplete (downloader, stream, url);
		}

		public unsafe void OnDownloadComplete (IUrlDownloader p0, global::System.IO.Stream p1, string p2)
		{
			// The method ID is looked up once per invoker instance against the concrete class and
			// reused on later calls.
			if (id_onDownloadComplete_Lcom_elvavan_urlimageviewhelper_UrlDownloader_Ljava_io_InputStream_Ljava_lang_String_ == IntPtr.Zero)
				id_onDownloadComplete_Lcom_elvavan_urlimageviewhelper_UrlDownloader_Ljava_io_InputStream_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onDownloadComplete", "(Lcom/elvavan/urlimageviewhelper/UrlDownloader;Ljava/io/InputStream;Ljava/lang/String;)V");
			// The .NET stream is exposed to Java as an InputStream adapter. Both it and the url
			// string are local refs created here and deleted after the call.
			IntPtr native_p1 = InputStreamAdapter.ToLocalJniHandle (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			JValue* args = stackalloc JValue [3];
			args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			args [1] = new JValue (native_p1);
			args [2] = new JValue (native_p2);
			JNIEnv.CallVoidMethod (Handle, id_onDownloadComplete_Lcom_elvavan_urlimageviewhelper_UrlDownloader_Ljava_io_InputStream_Ljava_lang_String_, args);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
		}
	}
}
