/*
 * Binding converter that returns true when the value, formatted as a string, is non-empty; null
 * formats to "" and so gives false. ConvertBack always returns "".
 */
using System;
using Xamarin.Forms;

namespace DraviRia.Views
{
    public class StringToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !String.IsNullOrEmpty(string.Format("{0}", value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
