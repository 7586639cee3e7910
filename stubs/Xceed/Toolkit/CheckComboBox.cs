// Stands in for the Xceed WPF Toolkit's CheckComboBox (a drop-down list of check boxes), compile only: the members
// that the Designer's parameter page uses.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.Toolkit.Primitives;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class CheckComboBox : ItemsControl
    {
        public IList SelectedItems { get; } = new ObservableCollection<object>();

        public event ItemSelectionChangedEventHandler ItemSelectionChanged;
    }
}

namespace Xceed.Wpf.Toolkit.Primitives
{
    public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);

    public class ItemSelectionChangedEventArgs : RoutedEventArgs
    {
    }
}
