/*
 * Turns enum values into display strings and back for WPF bindings, using the names a subclass
 * returns from GetNames. Both directions hand the value and that array to CommonT extension
 * methods.
 */
using System;
using System.Windows.Data;
using CommonT;

namespace GUIT
{
    public abstract class EnumConverterBase<TEnum> : IValueConverter
    {
        abstract public string[] GetNames();

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((TEnum)value).Convert<TEnum, string>(this.GetNames());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return targetType.ConvertBack<object>(value, this.GetNames());
        }

        #endregion
    }
}
