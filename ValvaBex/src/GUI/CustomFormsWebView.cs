using Xamarin.Forms;
using System;

namespace ValvaBex.GUI
{
  /// <summary>
  /// View whose navigation is driven through replaceable action fields, and whose loading progress
  /// is reported back through the On* methods and events.
  /// </summary>
  public class CustomFormsWebView : View
  {
    public static readonly BindableProperty UrlProperty = BindableProperty.Create(nameof (Url), typeof (string), typeof (CustomFormsWebView), (object) "", BindingMode.OneWay, (BindableProperty.ValidateValueDelegate) null, (BindableProperty.BindingPropertyChangedDelegate) null, (BindableProperty.BindingPropertyChangingDelegate) null, (BindableProperty.CoerceValueDelegate) null, (BindableProperty.CreateDefaultValueDelegate) null);
    /// <summary>
    /// OneWayToSource here and for CanGoForward: the view pushes these flags to the bound source
    /// rather than reading them from it.
    /// </summary>
    public static readonly BindableProperty CanGoBackProperty = BindableProperty.Create(nameof (CanGoBack), typeof (bool), typeof (CustomFormsWebView), (object) false, BindingMode.OneWayToSource, (BindableProperty.ValidateValueDelegate) null, (BindableProperty.BindingPropertyChangedDelegate) null, (BindableProperty.BindingPropertyChangingDelegate) null, (BindableProperty.CoerceValueDelegate) null, (BindableProperty.CreateDefaultValueDelegate) null);
    public static readonly BindableProperty CanGoForwardProperty = BindableProperty.Create(nameof (CanGoForward), typeof (bool), typeof (CustomFormsWebView), (object) false, BindingMode.OneWayToSource, (BindableProperty.ValidateValueDelegate) null, (BindableProperty.BindingPropertyChangedDelegate) null, (BindableProperty.BindingPropertyChangingDelegate) null, (BindableProperty.CoerceValueDelegate) null, (BindableProperty.CreateDefaultValueDelegate) null);
    /// <summary>
    /// Each action defaults to a no-op, so callers can invoke it before anything replaces it
    /// without a null check.
    /// </summary>
    public Action Reload = (Action) (() => {});
    public Action AndroidPause = (Action) (() => {});
    public Action AndroidResume = (Action) (() => {});
    public Action GoBack = (Action) (() => {});
    public Action GoForward = (Action) (() => {});
    public Action SetBgTransparent = (Action) (() => {});

    public string Url
    {
      get
      {
        return (string) this.GetValue(CustomFormsWebView.UrlProperty);
      }
      set
      {
        this.SetValue(CustomFormsWebView.UrlProperty, (object) value);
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
        this.SetValue(CustomFormsWebView.CanGoBackProperty, (object) value);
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
        this.SetValue(CustomFormsWebView.CanGoForwardProperty, (object) value);
      }
    }

    public event EventHandler<string> OverrideUrlLoading;

    public event EventHandler<string> ErrorLoading;

    public event EventHandler<string> StartedLoading;

    public event EventHandler<string> FinishedLoading;

    public virtual void OnErrorLoading(string errorDescription)
    {
      // The handler is copied to a local before the check, as in the other On* methods, so an
      // unsubscribe in between cannot leave a null to invoke.
      EventHandler<string> errorLoading = this.ErrorLoading;
      if (errorLoading == null)
        return;
      errorLoading((object) this, errorDescription);
    }

    public virtual void OnStartedLoading(string url)
    {
      EventHandler<string> startedLoading = this.StartedLoading;
      if (startedLoading == null)
        return;
      startedLoading((object) this, url);
    }

    public virtual void OnFinishedLoading(string url)
    {
      // Url is set before the event fires, so FinishedLoading handlers already read the loaded
      // address from Url.
      // It is set as a renderer sets it, so a OneWay binding on Url is kept.
      ((IElementController) this).SetValueFromRenderer(CustomFormsWebView.UrlProperty, (object) url);
      EventHandler<string> finishedLoading = this.FinishedLoading;
      if (finishedLoading == null)
        return;
      finishedLoading((object) this, url);
    }

    public virtual void OnOverrideUrlLoading(string url)
    {
      EventHandler<string> overrideUrlLoading = this.OverrideUrlLoading;
      if (overrideUrlLoading == null)
        return;
      overrideUrlLoading((object) this, url);
    }
  }
}
