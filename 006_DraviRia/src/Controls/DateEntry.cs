/*
 * Formats a date typed as month/day/year text step by step. It pads lone first digits, moves a
 * third digit into the next part and trims digits that would make a month, day or year invalid.
 * The Value, MinYear and MaxYear bindable properties back the control. Format reads only MinYear
 * and MaxYear and returns the new text without setting any property.
 */
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraviRia.Controls
{
    public class DateEntry : DraviRia.Extensions.Views.BorderlessEntry
    {
		public static readonly BindableProperty ValueProperty =
			BindableProperty.Create(nameof(Value), typeof(string), typeof(DateEntry), string.Empty);

		public static readonly BindableProperty MinYearProperty =
			BindableProperty.Create(nameof(MinYear), typeof(int), typeof(DateEntry), 1900);

		/// <summary>
		/// The default year is read once, when the type is initialized, not each time a control is
		/// created.
		/// </summary>
		public static readonly BindableProperty MaxYearProperty =
			BindableProperty.Create(nameof(MaxYear), typeof(int), typeof(DateEntry), DateTime.Now.Year);

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        public int MinYear
        {
            get { return (int)GetValue(MinYearProperty); }
            set { SetValue(MinYearProperty, value); }
        }
        public int MaxYear
        {
            get { return (int)GetValue(MaxYearProperty); }
            set { SetValue(MaxYearProperty, value); }
        }

		public bool ShouldReactToTextChanges { get; set; }

        public DateEntry()
        {
			ShouldReactToTextChanges = true;
		}

		public string Format(string input)
		{
			if (String.IsNullOrEmpty(input)) return String.Empty;

			// Only digits and slashes are kept, so every part below holds only digits and can be
			// parsed one char at a time. Extra slashes make more than three parts, which the count
			// below ignores.
			var splits = input.Where(c => Char.IsDigit(c) || c == '/').Aggregate("", (current, c) => current + c.ToString()).Split('/');

			var month = splits[0];
			if (!String.IsNullOrEmpty(month))
			{
				// A first month digit of 2 to 9 can't start a two-digit month, so it is padded:
				// "5" and "53" both become "05".
				if (Int32.Parse(month[0].ToString()) > 1)
				{
					month = "0" + month[0].ToString();
				}
			}

			var day = splits.Length > 1 ? splits[1] : String.Empty;
			if (!String.IsNullOrEmpty(day))
			{
				// Likewise a first day digit of 4 to 9 is padded, so "7" becomes "07".
				if (Int32.Parse(day[0].ToString()) > 3)
				{
					day = "0" + day[0].ToString();
				}
			}

			var year = splits.Length > 2 ? splits[2] : String.Empty;

			var splitsCount = splits.Length > 3 ? 3 : splits.Length;

            // A third digit typed without a slash moves to the next part: "123" gives month "12"
            // and day "3", and the day branch returns "12/3".
            if (month.Length == 3)
            {
                var extra = month.Substring(2);
                month = month.Remove(2);
                day = day.Insert(0, extra);
                splitsCount = 2;
            }
            else if (day.Length == 3)
            {
                var extra = day.Substring(2);
                day = day.Remove(2);
                year = year.Insert(0, extra);
                splitsCount = 3;
            }

			string result = "";

			// Year
			if (splitsCount == 3)
			{
				if (year.Length == 0)
				{
					result = month + "/" + day;
				}
				else
				{
					// A fifth year digit is cut. A four-digit year outside MinYear..MaxYear loses
					// its last digit so it can be retyped.
					if (year.Length == 5)
					{
						year = year.Remove(4);
					}
					else if (year.Length == 4)
					{
						var yearInt = Convert.ToInt32(year);
                        if (yearInt < MinYear || yearInt > MaxYear)
						{
							year = year.Remove(3);
						}
					}

					result = month + "/" + day + "/" + year;
				}
			}
			// Day
			else if (splitsCount == 2)
			{
				if (day.Length == 0)
				{
					result = month ?? "";
				}
				else
				{
					if (day.Length == 2)
					{
						var dayInt = Convert.ToInt32(day);
						// An empty or out-of-range month checks the day against a 31-day month.
						var monthInt = Int32.TryParse(month, out var parsedMonth) && parsedMonth >= 1 && parsedMonth <= 12 ? parsedMonth : 1;
						var yearInt = Convert.ToInt32(year.Length == 4 ? year : "0");

						// Without a four-digit year the check uses 2024, a leap year, so February
						// 29 is accepted. For example "02/30" gives 30 > 29, the day becomes "3"
						// and the result is "02/3".
						if (dayInt < 1 || dayInt > DateTime.DaysInMonth(year.Length == 4 ? yearInt : 2024, monthInt))
						{
							day = day.Remove(1);
						}
					}

					// A complete day gets a trailing slash so the next digit starts the year.
					result = (day.Length == 2) ? (month + "/" + day + "/") : (month + "/" + day);
				}
			}
			// Month
			else if (splitsCount == 1)
			{
				if (month.Length == 2)
				{
					var monthInt = Convert.ToInt32(month);

					// An out-of-range month such as "13" keeps only its first digit, giving "1"
					// with no slash.
					if (monthInt < 1 || monthInt > 12)
					{
						month = month.Remove(1);
					}
				}
				result = month.Length == 2 ? month + "/" : (month ?? "");
			}

			return result;
		}
    }
}
