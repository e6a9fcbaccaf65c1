using System;
using System.Globalization;
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Turns a completed-status code of a document or signature into the name of its status
    /// image: "1", "Y" or "true" are completed, anything else is pending.
    /// </summary>
    public class StatusImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var status = (value ?? "").ToString().Trim();
            bool completed = status == "1" || status.Equals("Y", StringComparison.OrdinalIgnoreCase) || status.Equals("true", StringComparison.OrdinalIgnoreCase);
            return ImageSource.FromFile(completed ? "status_completed.png" : "status_pending.png");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
