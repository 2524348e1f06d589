/*
 * Exposes a Java image downloader contract and its completion callback to C# as interfaces
 * implementing IJavaObject. Each Register attribute pairs a member with its Java name and JNI
 * signature, and names an invoker type whose handler connects Java calls to managed code. Download
 * receives a Context, two strings, a callback and a Runnable. The callback's OnDownloadComplete
 * receives the downloader, a stream and a string.
 */
using System;
using Android.Runtime;

namespace Com.Elvavan.Urlimageviewhelper
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.elvavan.urlimageviewhelper']/interface[@name='UrlDownloader']"
	[global::Android.Runtime.Register ("com/elvavan/urlimageviewhelper/UrlDownloader", "", "Com.Elvavan.Urlimageviewhelper.IUrlDownloaderInvoker")]
	public interface IUrlDownloader : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// The JNI signature "()Z" means the method takes no arguments and returns a Java boolean.
		/// The third string names a handler method on IUrlDownloaderInvoker in the DroidIonBinding
		/// assembly, which the runtime uses to route calls.
		/// </summary>
		[global::Android.Runtime.Register ("allowCache", "()Z", "GetAllowCacheHandler:Com.Elvavan.Urlimageviewhelper.IUrlDownloaderInvoker, DroidIonBinding")]
		bool AllowCache ();

		/// <summary>
		/// "(Ljava/lang/String;)Z" means the method takes one java.lang.String, which arrives as a
		/// C# string, and returns a boolean.
		/// </summary>
		[global::Android.Runtime.Register ("canDownloadUrl", "(Ljava/lang/String;)Z", "GetCanDownloadUrl_Ljava_lang_String_Handler:Com.Elvavan.Urlimageviewhelper.IUrlDownloaderInvoker, DroidIonBinding")]
		bool CanDownloadUrl (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.elvavan.urlimageviewhelper']/interface[@name='UrlDownloader']/method[@name='download' and count(parameter)=5 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='com.elvavan.urlimageviewhelper.UrlDownloader.UrlDownloaderCallback'] and parameter[5][@type='java.lang.Runnable']]"
		[global::Android.Runtime.Register ("download", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lcom/elvavan/urlimageviewhelper/UrlDownloader$UrlDownloaderCallback;Ljava/lang/Runnable;)V", "GetDownload_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Lcom_elvavan_urlimageviewhelper_UrlDownloader_UrlDownloaderCallback_Ljava_lang_Runnable_Handler:Com.Elvavan.Urlimageviewhelper.IUrlDownloaderInvoker, DroidIonBinding")]
		void Download (global::Android.Content.Context p0, string p1, string p2, global::Com.Elvavan.Urlimageviewhelper.IUrlDownloaderUrlDownloaderCallback p3, global::Java.Lang.IRunnable p4);

	}

	/// <summary>
	/// The "$" in the Java name marks UrlDownloaderCallback as nested inside UrlDownloader. In C#
	/// it becomes a top-level interface with the outer name as a prefix, and the Java InputStream
	/// parameter appears as System.IO.Stream.
	/// </summary>
	[global::Android.Runtime.Register ("com/elvavan/urlimageviewhelper/UrlDownloader$UrlDownloaderCallback", "", "Com.Elvavan.Urlimageviewhelper.IUrlDownloaderUrlDownloaderCallbackInvoker")]
	public interface IUrlDownloaderUrlDownloaderCallback : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.elvavan.urlimageviewhelper']/interface[@name='UrlDownloader.UrlDownloaderCallback']/method[@name='onDownloadComplete' and count(parameter)=3 and parameter[1][@type='com.elvavan.urlimageviewhelper.UrlDownloader'] and parameter[2][@type='java.io.InputStream'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("onDownloadComplete", "(Lcom/elvavan/urlimageviewhelper/UrlDownloader;Ljava/io/InputStream;Ljava/lang/String;)V", "GetOnDownloadComplete_Lcom_elvavan_urlimageviewhelper_UrlDownloader_Ljava_io_InputStream_Ljava_lang_String_Handler:Com.Elvavan.Urlimageviewhelper.IUrlDownloaderUrlDownloaderCallbackInvoker, DroidIonBinding")]
		void OnDownloadComplete (global::Com.Elvavan.Urlimageviewhelper.IUrlDownloader p0, global::System.IO.Stream p1, string p2);

	}
}
