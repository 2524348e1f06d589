/*
 * Xamarin.Forms view that holds a web page's address and navigation state. Url takes values in
 * through a OneWay binding, while CanGoBack and CanGoForward are OneWayToSource, so values set on
 * the view flow out to bound sources. Navigation commands are public Action fields that start as
 * no-ops, so calling them before they are replaced does nothing. The On methods raise the matching
 * events, and OnFinishedLoading also writes the loaded address back into Url.
 */
using Xamarin.Forms;
using System;

namespace ValvaBex.GUI
{
  public class CustomFormsWebView : View
  {
    /// <summary>
    /// Defaults to an empty string.
    /// </summary>
    public static readonly BindableProperty UrlProperty = BindableProperty.Create(nameof (Url), typeof (string), typeof (CustomFormsWebView), "", BindingMode.OneWay);
    /// <summary>
    /// OneWayToSource: the view sets this value and a bound view model receives it.
    /// </summary>
    public static readonly BindableProperty CanGoBackProperty = BindableProperty.Create(nameof (CanGoBack), typeof (bool), typeof (CustomFormsWebView), false, BindingMode.OneWayToSource);
    public static readonly BindableProperty CanGoForwardProperty = BindableProperty.Create(nameof (CanGoForward), typeof (bool), typeof (CustomFormsWebView), false, BindingMode.OneWayToSource);
    /// <summary>
    /// Public fields rather than events, so assigning one replaces the current behaviour instead of
    /// adding to it.
    /// </summary>
    public Action Reload = () => {};
    public Action AndroidPause = () => {};
    public Action AndroidResume = () => {};
    public Action GoBack = () => {};
    public Action GoForward = () => {};
    public Action SetBgTransparent = () => {};

    public string Url
    {
      get
      {
        return (string) this.GetValue(CustomFormsWebView.UrlProperty);
      }
      set
      {
        this.SetValue(CustomFormsWebView.UrlProperty, value);
      }
    }

    public bool CanGoBack
    {
      get
      {
        return (bool) this.GetValue(CustomFormsWebView.CanGoBackProperty);
      }
      set
      {
        this.SetValue(CustomFormsWebView.CanGoBackProperty, value);
      }
    }

    public bool CanGoForward
    {
      get
      {
        return (bool) this.GetValue(CustomFormsWebView.CanGoForwardProperty);
      }
      set
      {
        this.SetValue(CustomFormsWebView.CanGoForwardProperty, value);
      }
    }

    public event EventHandler<string> OverrideUrlLoading;

    public event EventHandler<string> ErrorLoading;

    public event EventHandler<string> StartedLoading;

    public event EventHandler<string> FinishedLoading;

    public virtual void OnErrorLoading(string errorDescription)
    {
      // The handler is copied to a local first, so a handler removed between the null check and
      // the call cannot cause a null reference.
      EventHandler<string> errorLoading = this.ErrorLoading;
      if (errorLoading == null)
        return;
      errorLoading(this, errorDescription);
    }

    public virtual void OnStartedLoading(string url)
    {
      EventHandler<string> startedLoading = this.StartedLoading;
      if (startedLoading == null)
        return;
      startedLoading(this, url);
    }

    public virtual void OnFinishedLoading(string url)
    {
      // Url is set before the event fires, so FinishedLoading handlers already read the loaded
      // address from Url.
      // It is set as a renderer sets it, so a OneWay binding on Url is kept.
      ((IElementController) this).SetValueFromRenderer(CustomFormsWebView.UrlProperty, url);
      EventHandler<string> finishedLoading = this.FinishedLoading;
      if (finishedLoading == null)
        return;
      finishedLoading(this, url);
    }

    /// <summary>
    /// Only raises the event; nothing here cancels or changes the load.
    /// </summary>
    public virtual void OnOverrideUrlLoading(string url)
    {
      EventHandler<string> overrideUrlLoading = this.OverrideUrlLoading;
      if (overrideUrlLoading == null)
        return;
      overrideUrlLoading(this, url);
    }
  }
}
