namespace ValvaBex.GUI
{
    using System.ComponentModel;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    /// <summary>
    /// Returns a Task so the element can await the handler rather than fire and forget it.
    /// </summary>
    public delegate Task ClickHandlerWithArg<TSender, TArg>(TSender sender, TArg data);

    public delegate Task ClickHandler<TSender>(TSender sender);

    public interface IHasPresentBackgroundColor
    {
        Color PresentBackgroundColor { get; set; }
    }

    public interface IHasSelectedProperty
    {
        bool Selected { get; set; }
    }

    /// <summary>
    /// Declares the events as delegate properties, instead of events,
    /// so that their invocation lists can be accessible.
    /// </summary>
    public interface INotifyEventExposedAsADelegate : INotifyPropertyChanged
    {
        /// <summary>
        /// Gives callers the handler's invocation list, which a plain event hides outside its
        /// declaring class.
        /// </summary>
        PropertyChangedEventHandler PropertyChangedHandler { get; }
    }
}
