/*
 * Checks CustomFormsWebView's defaults, its actions and the order of its loading events. It also
 * checks that ImageButton's click waits for an async handler and passes the handler's exception
 * on.
 */
namespace ValvaBex.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ValvaBex.GUI;
    using Xunit;

    public class GuiTests
    {
        [Fact]
        public void WebViewPropertiesActionsAndEvents()
        {
            CustomFormsWebView view = new CustomFormsWebView();
            Assert.Equal("", view.Url);
            Assert.False(view.CanGoBack);
            Assert.False(view.CanGoForward);
            // With no handlers attached, these actions and the OnStartedLoading call must not
            // throw; the "unheard" event is raised before any subscription, so it never reaches
            // the list.
            view.Reload();
            view.GoBack();
            view.GoForward();
            view.AndroidPause();
            view.AndroidResume();
            view.SetBgTransparent();
            view.OnStartedLoading("unheard");

            List<string> events = new List<string>();
            view.StartedLoading += (s, url) => events.Add("started " + url);
            view.OverrideUrlLoading += (s, url) => events.Add("override " + url);
            view.ErrorLoading += (s, error) => events.Add("error " + error);
            // The handler reads Url from the sender, so the expected "with Url c" shows that Url
            // is set to the finished address before FinishedLoading is raised.
            view.FinishedLoading += (s, url) => events.Add("finished " + url + " with Url " + ((CustomFormsWebView)s).Url);

            view.OnStartedLoading("a");
            view.OnOverrideUrlLoading("b");
            view.OnErrorLoading("timeout");
            view.OnFinishedLoading("c");

            Assert.Equal(new[] { "started a", "override b", "error timeout", "finished c with Url c" }, events);
            Assert.Equal("c", view.Url);

            // Once Url is bound to Page.Back, a new BindingContext sets Url from the source,
            // overriding the "d" that OnFinishedLoading wrote.
            view.SetBinding<string, string>(CustomFormsWebView.UrlProperty, nameof(ExtensionsTests.Page.Back), s => s);
            view.OnFinishedLoading("d");
            view.BindingContext = new ExtensionsTests.Page { Back = "e" };
            Assert.Equal("e", view.Url);
        }

        [Fact]
        public async Task ImageButtonClicks()
        {
            ImageButton button = new ImageButton { Image = "icon.png", NoBox = true };
            Assert.Equal("icon.png", button.Image);
            Assert.True(button.NoBox);
            // With no handler set, PerformClick still completes.
            await button.PerformClick();

            TaskCompletionSource<bool> release = new TaskCompletionSource<bool>();
            ImageButton clicked = null;
            button.ClickedHandler = async sender =>
            {
                await release.Task;
                clicked = sender;
            };
            Task click = button.PerformClick();
            // PerformClick awaits the handler, so the click stays pending until release is
            // completed.
            Assert.False(click.IsCompleted);
            release.SetResult(true);
            await click;
            Assert.Same(button, clicked);

            // A handler's exception must reach whoever awaits PerformClick.
            button.ClickedHandler = sender => throw new InvalidOperationException("handler failed");
            await Assert.ThrowsAsync<InvalidOperationException>(() => button.PerformClick());
        }
    }
}
