// Stands in for WPF System.Windows.Data.IValueConverter (PresentationFramework): the interface of GUIT's
// EnumConverterBase, whose converters hand their display names to the calculation book.
using System.Globalization;

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
