/*
 * Image subclass with a bindable string Image and a NoBox flag, both OneWay with defaults null and
 * false. Clicks go through PerformClick, which awaits ClickedHandler when one is set.
 * SavedDataByRenderer is an untyped public field this class never reads.
 */
using Xamarin.Forms;
using System.Threading.Tasks;

namespace ValvaBex.GUI
{
  public class ImageButton : Image
  {
    public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof (Image), typeof (string), typeof (ImageButton), null, BindingMode.OneWay);
    public static readonly BindableProperty NoBoxProperty = BindableProperty.Create(nameof (NoBox), typeof (bool), typeof (ImageButton), false, BindingMode.OneWay);
    public object SavedDataByRenderer;

    public string Image
    {
      get
      {
        return (string) this.GetValue(ImageButton.ImageProperty);
      }
      set
      {
        this.SetValue(ImageButton.ImageProperty, value);
      }
    }

    public bool NoBox
    {
      get
      {
        return (bool) this.GetValue(ImageButton.NoBoxProperty);
      }
      set
      {
        this.SetValue(ImageButton.NoBoxProperty, value);
      }
    }

    public ClickHandler<ImageButton> ClickedHandler { get; set; }

    /// <summary>
    /// Completes at once when ClickedHandler is null; otherwise awaits what the handler returns for
    /// this button.
    /// </summary>
    public async Task PerformClick()
    {
      if (this.ClickedHandler != null)
        await this.ClickedHandler.Invoke(this);
    }
  }
}
