/*
 * Builds the native Android row for an appointment list cell. It inflates a layout, fills the
 * client name and date views, and gives both the theme's normal font size. The date text then gets
 * the appointment time appended or not, depending on the appointment type and the current user's
 * login kind.
 */
using System;
using Android.Views;
using Android.Widget;
using DraviRia.Extensions;
using Config;


using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace BralaNia.Renderers
{
    public class NativeAppointmentCellRenderer : ViewCellRenderer
    {
        Android.Widget.ImageButton infoButton;
        public NativeAppointmentCellRenderer()
        {
        }


        protected override Android.Views.View GetCellCore(Cell item, Android.Views.View convertView, ViewGroup parent, Android.Content.Context context)
        {
            // The cast throws InvalidCastException if the renderer is given any cell other than an
            // AppointmentCell.
            ExtendedViews.AppointmentCell cell = (ExtendedViews.AppointmentCell)item;

            // Disables the Forms cell on every render, so the row does not respond to taps as a
            // selectable cell.
            cell.IsEnabled = false;

            Android.Views.View cellView = convertView;

            // Inflates with no parent view group. The "as" cast yields null when the context is
            // not an Activity, and the member access then throws.
            cellView = (context as Android.App.Activity).LayoutInflater.Inflate(DraviRia.Droid.Resource.Layout.NativeAppointmentCell, null);

            cellView.FindViewById<TextView>(DraviRia.Droid.Resource.Id.Client).Text = cell.ClientName;

            // This plain date is only a starting value, because every branch below overwrites the
            // Date text.
            cellView.FindViewById<TextView>(DraviRia.Droid.Resource.Id.Date).Text = cell.AppointmentDate;

            cellView.FindViewById<TextView>(DraviRia.Droid.Resource.Id.Client).TextSize = (float)BaseThemeManager.FontNormalD;
            cellView.FindViewById<TextView>(DraviRia.Droid.Resource.Id.Date).TextSize = (float)BaseThemeManager.FontNormalD;

            // ToLower throws on a null AppointmentType. Any type other than "telmevo" always
            // shows the date and time, e.g. "12/03 10:30".
            if (!cell.AppointmentType.ToLower().Equals("telmevo"))
            {
                cellView.FindViewById<TextView>(DraviRia.Droid.Resource.Id.Date).Text = string.Format("{0} {1}", cell.AppointmentDate, cell.AppointmentTime);
            }
            else
            {
                // For "telmevo" appointments, RALRIVEL logins see only the date and other logins see
                // the date and time; CurrentUser must be set before rows render.
                if (CurrentUserSingleton.Instance.CurrentUser.isRALRIVELLogin)
                {
                    cellView.FindViewById<TextView>(DraviRia.Droid.Resource.Id.Date).Text = string.Format("{0}", cell.AppointmentDate);
                }
                else
                {
                    cellView.FindViewById<TextView>(DraviRia.Droid.Resource.Id.Date).Text = string.Format("{0} {1}", cell.AppointmentDate, cell.AppointmentTime);
                }
            }

            return cellView;
        }
    }
}
