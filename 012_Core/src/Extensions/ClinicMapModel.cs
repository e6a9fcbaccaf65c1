using System;
using System.Globalization;
using Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Extensions
{
    /// <summary>
    /// A clinic or store shown as a pin and a list row on the map pages. Coordinates and distance
    /// arrive as text from the service and are parsed here with the invariant culture.
    /// </summary>
    public class ClinicMapModel : IMapModel
    {
        /// <summary>
        /// Details holds the address on its first line, then the phone number and, when there is
        /// one, the e-mail address on the lines after it.
        /// </summary>
        public ClinicMapModel(string latitude, string longitude, string name, string address, string phoneNumber, string email,
            string distance, string type, int filterIndex, string operationHours1, string operationHours2, string operationHours3)
        {
            Location = new Position(ParseNumber(latitude), ParseNumber(longitude));
            Name = name;
            PhoneNumber = phoneNumber;
            this.email = email;
            emailtrue = !string.IsNullOrEmpty(email);
            Details = address;
            if (!string.IsNullOrEmpty(phoneNumber) || emailtrue)
            {
                Details += "\n" + phoneNumber;
            }
            if (emailtrue)
            {
                Details += "\n" + email;
            }
            Distance = ParseNumber(distance);
            Type = type;
            FilterIndex = filterIndex;
            ImageUrl = Config.BaseConfiguration.PinColor[filterIndex] + ".png";
            OperationHours1 = operationHours1;
            OperationHours2 = operationHours2;
            OperationHours3 = operationHours3;
        }

        public string Name { get; set; }
        public string Details { get; set; }
        public Position Location { get; set; }
        public string ImageUrl { get; set; }

        /// <summary>
        /// Distance from the searched location, in miles.
        /// </summary>
        public double Distance { get; set; }

        /// <summary>
        /// True when the location lies within the given radius in miles.
        /// </summary>
        public bool DistanceRange(int a)
        {
            return Distance <= a;
        }

        public string PhoneNumber { get; set; }
        public string email { get; set; }
        public string Type { get; set; }
        public bool emailtrue { get; set; }
        public Point MapPosition { get; set; }
        public Point CallPosition { get; set; }
        public Point EmailPosition { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public int FilterIndex { get; set; }

        /// <summary>
        /// The flags are indexed by filter group; the location passes when its group's flag is set.
        /// </summary>
        public bool FilterFlag(bool[] flag)
        {
            return flag != null && FilterIndex >= 0 && FilterIndex < flag.Length && flag[FilterIndex];
        }

        public string OperationHours1 { get; set; }
        public string OperationHours2 { get; set; }
        public string OperationHours3 { get; set; }

        static double ParseNumber(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }
}
