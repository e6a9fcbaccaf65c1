/*
 * Adds two things to a benefit-list record: styling properties that raise PropertyChanged on every
 * set, and a month date derived from the issue year and month.
 */
using System;
 using System.ComponentModel;
 using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Core
{
    public class MobileBenefitList : DataObjects.BenefitList,INotifyPropertyChanged
    {

        private int _AppointmentFontSize;
        private Xamarin.Forms.Color _BackgroundColorFrame;
        private Xamarin.Forms.Color _BorderColorFrame;
        private Xamarin.Forms.Color _GridBackground;
        private double _BorderWidthBene;

        /// <summary>
        /// Rebuilt on each read as the first day of the issue month. int.Parse throws on null or
        /// non-numeric year or month text, and a month outside 1 to 12 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DateTime FutureDate
        {
           

            get
            {
                return new DateTime(int.Parse(IssueYear),int.Parse(IssueMonth),1);
            }
        }
        public int AppointmentFontSize
        {
            get { return _AppointmentFontSize; }
            set { _AppointmentFontSize = value; OnPropertyChanged("AppointmentFontSize"); }
        }

        public Color BackgroundColorFrame
        {
            get { return _BackgroundColorFrame; }
            set { _BackgroundColorFrame = value; OnPropertyChanged("BackgroundColorFrame"); }
        }

        public Color BorderColorFrame
        {
            get { return _BorderColorFrame; }
            set { _BorderColorFrame = value; OnPropertyChanged("BorderColorFrame"); }
        }

        public Color GridBackground
        {
            get { return _GridBackground; }
            set { _GridBackground = value; OnPropertyChanged("GridBackground"); }
        }

        public double BorderWidthBene
        {
            get { return _BorderWidthBene; }
            set { _BorderWidthBene = value; OnPropertyChanged("BorderWidthBene"); }
        }

        /// <summary>
        /// These three are plain values filled by callers, with no derivation or change
        /// notification here.
        /// </summary>
        public DateTime SortDateTime { get; set; }
        public string FutureDateFormatted { get; set; }
        public string FutureShortDateFormatted { get; set; }
        public MobileBenefitList()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter here passes its name explicitly, so the CallerMemberName default is not
        /// used by them.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
