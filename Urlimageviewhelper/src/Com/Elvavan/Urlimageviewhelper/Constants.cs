/*
 * Binds the Java class's constants as C# const fields, so their values are copied into calling
 * assemblies at compile time. The Obsolete subclass is flagged as an error, so any code still
 * naming it fails to build.
 */
using System;

using Android.Runtime;

namespace Com.Elvavan.Urlimageviewhelper {
	[global::Android.Runtime.RegisterAttribute ("com/elvavan/urlimageviewhelper/Constants", DoNotGenerateAcw = true)]
	public abstract class Constants : global::Java.Lang.Object {
		[global::Android.Runtime.RegisterAttribute ("HONEYCOMB")]
		public const int Honeycomb = 11;

		[global::Android.Runtime.RegisterAttribute ("LOGTAG")]
		public const string Logtag = "UrlImageViewHelper";

		[global::Android.Runtime.RegisterAttribute ("LOG_ENABLED")]
		public const bool LogEnabled = false;

		internal Constants ()
		{
		}
	}

	[global::Android.Runtime.RegisterAttribute ("com/elvavan/urlimageviewhelper/Constants", DoNotGenerateAcw = true)]
	[global::System.Obsolete ("Use the 'Constants' type. This type will be removed in a future release.", true)]
	public abstract class ConstantsConsts : Constants {
		private ConstantsConsts ()
		{
		}
	}

}
