using System;

using Android.Runtime;

namespace Com.Elvavan.Urlimageviewhelper {
	[global::Android.Runtime.RegisterAttribute ("com/elvavan/urlimageviewhelper/UrlImageViewHelper", DoNotGenerateAcw = true)]
	public class UrlImageViewHelper : global::Java.Lang.Object {

		/// <summary>
		/// Java nests this callback inside UrlImageViewHelper, so the registered name uses '$'.
		/// </summary>
		[global::Android.Runtime.Register ("com/elvavan/urlimageviewhelper/UrlImageViewHelper$RequestPropertiesCallback")]
		public interface IRequestPropertiesCallback : global::Android.Runtime.IJavaObject {
		}
	}
}
