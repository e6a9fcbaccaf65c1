/*
 * One-way XAML value converters: two turn numeric strings into display text and one turns an
 * integer count into a bool. The text converters treat null or non-string input as "N/A" and
 * return any string that does not parse as a double unchanged.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DraviRia
{
    public class CurrencyFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var strValue = value as string ?? "N/A";
            if (strValue != "N/A" && double.TryParse(strValue, out var amount))
            {
                // Parsing and the C format both use the current thread culture, not the culture
                // argument, so under en-US "1234.5" becomes "$1,234.50".
                return $"{amount:C}";
            }

            return strValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // All three ConvertBack methods throw, so these converters suit only bindings that
            // never write back.
            throw new NotImplementedException();
        }
    }
    public class PercentageFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var strValue = value as string ?? "N/A";
            if (strValue != "N/A" && double.TryParse(strValue, out var amount))
            {
                // The number is not scaled, so "12.5" becomes "12.5%".
                return $"{amount}%";
            }

            return strValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    public class EmptyCollectionToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                var collection = (int)value;
                // With parameter "0" the result is true only for a count of 0. With any other or
                // no parameter it is true only above 0, so a count of 3 gives false and true
                // respectively.
                if ((parameter?.ToString() ?? null) == "0")
                    return collection == 0;
                else
                    return collection > 0;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
