/*
 * Wraps an appointment record for display. It inherits the data fields, adds styling values that
 * views bind to, and splits the incoming start-time text into separate date and time strings. The
 * styling properties and the method text and icon raise PropertyChanged through OnPropertyChanged
 * on every set, even when the value is unchanged. AppointmentDate, AppointmentTime, Doctobring2
 * and PastApp store values without notifying, so a bound view sees a new value only when it reads
 * the property again. The parameterized constructor sends the date through the same parsing setter
 * that JSON uses.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Core
{
    public class MobileAppointment : DataObjects.Appointment, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the padded date part of the last accepted start-time text. It stays null until a
        /// value with exactly three space-separated parts arrives.
        /// </summary>
        private string _appointmentDate;
        /// <summary>
        /// Holds the hour, minute and meridiem text built by the AppointmentDate setter; this
        /// property does no parsing of its own.
        /// </summary>
        private string _appointmentTime;
        private string _doctobring2;
        private Color _BorderColorFrame;
        private Color _BackgroundFrameAppoint;
        private Color _TextColor;
        private int _AppointmentFontSize;
        private int _AppointmentFontSize2;
        private int _cornerRadius;
        private double _BorderWidthApp2;
        private string _appointmentmethodicon;
        private string _appointmentmethodtext;
        public double BorderWidthApp2
        {
            get { return _BorderWidthApp2; }
            set { _BorderWidthApp2 = value; OnPropertyChanged("BorderWidthApp2"); }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public int CornerRadius
        {
            get { return _cornerRadius; }
            set { _cornerRadius = value; OnPropertyChanged("CornerRadius"); }
        }

        public Color BorderColorFrameAppoint
        {
            get { return _BorderColorFrame; }
            set { _BorderColorFrame = value; OnPropertyChanged("BorderColorFrameAppoint"); }
        }
        public Color BackgroundFrameAppoint
        {
            get { return _BackgroundFrameAppoint; }
            set { _BackgroundFrameAppoint = value; OnPropertyChanged("BackgroundFrameAppoint"); }
        }
        public Color TextColor
        {
            get { return _TextColor; }
            set { _TextColor = value; OnPropertyChanged("TextColor"); }
        }
        public int AppointmentFontSize
        {
            get { return _AppointmentFontSize; }
            set { _AppointmentFontSize = value; OnPropertyChanged("AppointmentFontSize"); }
        }
        public int AppointmentFontSize2
        {
            get { return _AppointmentFontSize2; }
            set { _AppointmentFontSize2 = value; OnPropertyChanged("AppointmentFontSize2"); }
        }

        /// <summary>
        /// Deserialized from the StartTime JSON field. The getter returns only the reformatted
        /// date, not the original text.
        /// </summary>
        [JsonProperty("StartTime")]
        public string AppointmentDate
        {
            get
            {
                return _appointmentDate;
            }
            set
            {
                // A null value, or one that does not split into exactly three space-separated
                // tokens, is ignored, so the date and time keep their previous values.
                if (value != null && value.Split(' ').Length == 3)
                {
                    var dt = value.Split(' ')[0];
                    if (dt != null)
                    {
                        if (dt.Split('/').Length == 3)
                        { var strVal = dt.Split(' '); dt = strVal[0]; }
                        if (dt.Split('/').Length == 3)
                        {
                            string newDate = "";
                            // Pads the first and second slash segments to two digits and keeps the
                            // third as is. For example, "1/2/3 9:05:00 AM" gives "01/02/3" here
                            // and "9:05 AM" below.
                            if (dt.Split('/')[0].Length < 2)
                                newDate = $"0{dt.Split('/')[0]}";
                            else
                                newDate = $"{dt.Split('/')[0]}";
                            if (dt.Split('/')[1].Length < 2)
                                newDate = $"{newDate}/0{dt.Split('/')[1]}";
                            else
                                newDate = $"{newDate}/{dt.Split('/')[1]}";
                            newDate = $"{newDate}/{dt.Split('/')[2]}";
                            dt = newDate;
                        }
                    }

                    _appointmentDate = dt;
                    // Keeps the hours and minutes, drops any seconds and appends the third token.
                    // A time token without a colon makes Split(':')[1] throw
                    // IndexOutOfRangeException.
                    _appointmentTime = $"{value.Split(' ')[1].Split(':')[0]}:{value.Split(' ')[1].Split(':')[1]} {value.Split(' ')[2]}";
                }
            }
        }
        public string AppointmentMethodIcon
        {
            get { return _appointmentmethodicon; }
            set
            {
                _appointmentmethodicon = value;
                OnPropertyChanged("AppointmentMethodIcon");
            }
        }
        public string AppointmentMethodText
        {
            get { return _appointmentmethodtext; }
            set
            {
                _appointmentmethodtext = value;
                OnPropertyChanged("AppointmentMethodText");
            }
        }

        /// <summary>
        /// Normally filled by the AppointmentDate setter; assigning it directly does not raise
        /// PropertyChanged.
        /// </summary>
        public string AppointmentTime
        {
            get { return _appointmentTime;  }
            set { _appointmentTime = value;}
        }

        public string Doctobring2
        {
            get { return _doctobring2; }
            set { _doctobring2= value; }
        }

    [JsonProperty("PastApp")]
        public string PastApp { get; set; }

        public MobileAppointment(string clientName, string appointmentType, string appointmentDate, string clinicName, string clinicAddress, string clinicAddress2, string clinicPhoneNumber, string appointmentDateType, string docsToBring,
            int apptSeqId, string past, string appointmentMethod)
        {
            ClientName = clientName;
            AppointmentType = appointmentType;
             // Goes through the parsing setter, so AppointmentTime is also filled here when the
             // text has three parts.
             AppointmentDate = appointmentDate;
            Clinic = clinicName;
            ClinicAddress = clinicAddress;
            ClinicAddress2 = clinicAddress2;
            ClinicPhoneNumber = clinicPhoneNumber;
            AppointmentDateType = appointmentDateType;
            DocsToBring = docsToBring;
            ApptSeqId = apptSeqId;
            PastApp = past;
            AppointmentMethod = appointmentMethod;
        }

        public MobileAppointment()
        {
        }

        /// <summary>
        /// Every caller here passes the property name explicitly; CallerMemberName supplies it only
        /// when the argument is omitted.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
