// Stands in for WPF System.Windows.Data.CollectionView (PresentationFramework): its NewItemPlaceholder, the row a
// data grid shows for a new item, which GUIT's deep change handlers pass over when a collection changes.
namespace System.Windows.Data
{
    public class CollectionView
    {
        public static object NewItemPlaceholder { get; } = new object();
    }
}
