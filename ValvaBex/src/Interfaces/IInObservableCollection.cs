/*
 * Lets an item reference the observable collection that holds it.
 */
namespace ValvaBex.Interfaces
{
    using System.Collections.ObjectModel;

    public interface IInObservableCollection<T>
    {
        ObservableCollection<T> ParentCollection { get; set; }
    }
}
