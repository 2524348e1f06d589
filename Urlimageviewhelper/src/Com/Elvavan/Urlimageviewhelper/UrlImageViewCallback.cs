using System;
using Android.Runtime;

namespace Com.Elvavan.Urlimageviewhelper
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.elvavan.urlimageviewhelper']/interface[@name='UrlImageViewCallback']"
	[global::Android.Runtime.Register ("com/elvavan/urlimageviewhelper/UrlImageViewCallback", "", "Com.Elvavan.Urlimageviewhelper.IUrlImageViewCallbackInvoker")]
	public interface IUrlImageViewCallback : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.elvavan.urlimageviewhelper']/interface[@name='UrlImageViewCallback']/method[@name='onLoaded' and count(parameter)=4 and parameter[1][@type='android.widget.ImageView'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='boolean']]"
		[global::Android.Runtime.Register ("onLoaded", "(Landroid/widget/ImageView;Landroid/graphics/Bitmap;Ljava/lang/String;Z)V", "GetOnLoaded_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Ljava_lang_String_ZHandler:Com.Elvavan.Urlimageviewhelper.IUrlImageViewCallbackInvoker, DroidIonBinding")]
		void OnLoaded (global::Android.Widget.ImageView p0, global::Android.Graphics.Bitmap p1, string p2, bool p3);

	}
}
