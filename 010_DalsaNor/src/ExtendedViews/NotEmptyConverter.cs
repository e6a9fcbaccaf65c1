using System;
using System.Globalization;
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// True for a text that is not null or empty.
    /// </summary>
    public class NotEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
