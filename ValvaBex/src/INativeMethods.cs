/*
 * Abstracts device and platform services that the shared code calls through one interface: toasts,
 * clipboard, sharing, storage paths, device and version info, loading dialogs, app lifecycle, and
 * text measurement for layout.
 */
namespace ValvaBex
{
    using System.Net;

    public interface INativeMethods
    {
        void Toast(string text, bool longDuration = false);

        void SetBackButtonIcon(string drawableName);

        void HideAppIcon();

        void LogInfo(string tag, string text);

        IWebProxy GetWebProxy(string url, bool bypassonlocal);

        string GetTextClipBoard();

        void SetTextClipBoard(string text);

        void ShareText(string textToShare);

        string GetStoragePath(string fileName);

        /// <summary>
        /// SegmentWrap uses this value as the analytics user id for every event.
        /// </summary>
        string GetUniqueId();

        string GetAppVersion();

        int GetScreenWidthPx();

        int GetScreenHeightPx();

        string GetSystemVersion();

        string GetDeviceManufactuererAndModel();

        string MarkdownToHtml(string markdown);

        /// <summary>
        /// Converts density-independent units to whole pixels.
        /// </summary>
        int DpToPx(double dp);

        void Quit();

        void RestartApp();

        void ShowLoading(string title, string msg);

        void DismissLoading();

        bool IsLollipopOrHigher();

        double MeasureTextHeight(string text, double fontSize, double width, string font = null);

        double MeasureHtmlHeight(string text, double fontSize, double width, string font = null);
    }
}
