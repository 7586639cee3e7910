// Stands in for Xceed AvalonDock (dock panes and their layout file), compile only: the types and members
// that the Designer's MainWindow.xaml and code use.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.AvalonDock.Layout;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Layout")]

namespace Xceed.Wpf.AvalonDock
{
    [ContentProperty("Layout")]
    public class DockingManager : Control
    {
        public LayoutRoot Layout { get; set; }
    }
}

namespace Xceed.Wpf.AvalonDock.Layout
{
    [ContentProperty("RootPanel")]
    public class LayoutRoot
    {
        public LayoutPanel RootPanel { get; set; }
    }

    [ContentProperty("Children")]
    public class LayoutPanel
    {
        public Orientation Orientation { get; set; }
        public Collection<object> Children { get; } = new Collection<object>();
    }

    [ContentProperty("Children")]
    public class LayoutAnchorablePane
    {
        public GridLength DockWidth { get; set; }
        public Collection<LayoutAnchorable> Children { get; } = new Collection<LayoutAnchorable>();
    }

    [ContentProperty("Content")]
    public class LayoutAnchorable
    {
        public string ContentId { get; set; }
        public string Title { get; set; }
        public object Content { get; set; }

        /// <summary>
        /// Empty in this stub, while AvalonDock closes the anchorable and removes it from its pane.
        /// </summary>
        public void Close()
        {
        }
    }
}

namespace Xceed.Wpf.AvalonDock.Layout.Serialization
{
    public class XmlLayoutSerializer
    {
        public XmlLayoutSerializer(DockingManager manager)
        {
        }

        /// <summary>
        /// Writes no file in this stub, while AvalonDock saves the layout as XML to filepath.
        /// </summary>
        public void Serialize(string filepath)
        {
        }

        /// <summary>
        /// Reads nothing in this stub, while AvalonDock rebuilds the layout from that file.
        /// </summary>
        public void Deserialize(string filepath)
        {
        }
    }
}
