using System;
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Date picker whose date may be empty: NullableDate is null until a date is picked or
    /// bound, and the picker then shows no date.
    /// </summary>
    public class CustomDatePicker : DatePicker
    {
        private string _format;

        public static readonly BindableProperty NullableDateProperty =
            BindableProperty.Create(nameof(NullableDate), typeof(DateTime?), typeof(CustomDatePicker), null, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((CustomDatePicker)bindable).UpdateDate());

        public DateTime? NullableDate
        {
            get { return (DateTime?)GetValue(NullableDateProperty); }
            set { SetValue(NullableDateProperty, value); }
        }

        public CustomDatePicker()
        {
            _format = Format;
            DateSelected += (sender, e) => NullableDate = e.NewDate;
            UpdateDate();
        }

        /// <summary>
        /// An empty date shows a blank text; a date shows in the picker's format.
        /// </summary>
        private void UpdateDate()
        {
            if (NullableDate.HasValue)
            {
                Format = _format;
                Date = NullableDate.Value;
            }
            else
            {
                Format = " ";
            }
        }
    }
}
