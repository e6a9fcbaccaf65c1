using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using DraviRia.Droid;

namespace BralaNia.Renderers
{
	/// <summary>
	/// Info-window adapter handed to the map; it keeps the inflater from construction and uses it
	/// to build a fresh view on every GetInfoContents call.
	/// </summary>
	public class CustomMarkerPopupAdapter : Java.Lang.Object, Android.Gms.Maps.GoogleMap.IInfoWindowAdapter
	{
		Android.Views.LayoutInflater _layoutInflater;
		public CustomMarkerPopupAdapter (Android.Views.LayoutInflater inflater)
		{
			_layoutInflater = inflater;
		}

		/// <summary>
		/// Returning null keeps the map's default window frame, so the map then asks
		/// GetInfoContents for the inner view.
		/// </summary>
		public Android.Views.View GetInfoWindow (Android.Gms.Maps.Model.Marker marker)
		{
			return null;
		}

		public void DynamicClick (object sender, EventArgs e)
		{
		}

		public Android.Views.View GetInfoContents (Android.Gms.Maps.Model.Marker marker)
		{
			var ctx = Xamarin.Forms.Forms.Context;

			// Get the configuration.
			Interfaces.IConfiguration config = DependencyService.Get<Interfaces.IConfiguration> ();

			String emailAddress = String.Empty;
			String hoursOfOperation1 = String.Empty;
			String hoursOfOperation2 = String.Empty;
			String hoursOfOperation3 = String.Empty;

			// Inflate the layout for this fragment.
			Android.Views.View v = _layoutInflater.Inflate (Resource.Layout.MapInfoWindow, null);

			// Set the title.
			var tvMarkerTitle = v.FindViewById<TextView> (Resource.Id.tv_title);
			if (tvMarkerTitle != null)
			{
				tvMarkerTitle.Text = marker.Title;
			}

			// Split the text into address, hours of operation and contact information.
			var tvAddress = v.FindViewById<TextView> (Resource.Id.tv_address);
			// A missing or empty snippet leaves the address view untouched and all extra fields
			// empty, which hides every hours view and the email button below.
			if (tvAddress != null && !String.IsNullOrEmpty (marker.Snippet))
			{
				// Example: "1 Main St\nTown\n\nmail\n<html>..." gives five parts; the address is
				// "1 Main St\nTown" because the empty third part is not appended, and parts 3 and
				// 4 fill email and the first hours block.
				String[] multiLine = marker.Snippet.Split ("\n", StringSplitOptions.None);
				if (multiLine.Length == 1) {
					tvAddress.Text = multiLine [0];
				}
				if (multiLine.Length == 2) {
					tvAddress.Text = multiLine [0] + "\n" + multiLine [1];
				}
				if (multiLine.Length > 2)
				{
					tvAddress.Text = multiLine[0] + "\n" + multiLine[1] + (String.IsNullOrEmpty(multiLine[2]) ? "" : "\n" + multiLine[2]);
				}
				if (multiLine.Length > 3)
				{
					emailAddress = multiLine [3];
				}
				if (multiLine.Length > 4)
				{
					hoursOfOperation1 = multiLine [4];
				}
				if (multiLine.Length > 5)
				{
					hoursOfOperation2 = multiLine [5];
				}
				if (multiLine.Length > 6)
				{
					hoursOfOperation3 = multiLine [6];
				}
			}

			// Set the hours of operation to an HTML table being careful that it is a valid table.
			TextView[] tvHoursDay = new TextView[9];
			TextView[] tvHoursOfOperation = new TextView[9];

			// Slot 0 has no day view; its hours go to tv_hoursofoperation1 and hold the plain-text
			// hours or any text that appears before the first table row.
			tvHoursDay [0] = null;
			tvHoursOfOperation [0] = v.FindViewById<TextView> (Resource.Id.tv_hoursofoperation1);

			tvHoursDay [1] = v.FindViewById<TextView> (Resource.Id.tv_hropday1);
			tvHoursOfOperation [1] = v.FindViewById<TextView> (Resource.Id.tv_hrophours1);

			tvHoursDay [2] = v.FindViewById<TextView> (Resource.Id.tv_hropday2);
			tvHoursOfOperation [2] = v.FindViewById<TextView> (Resource.Id.tv_hrophours2);

			tvHoursDay [3] = v.FindViewById<TextView> (Resource.Id.tv_hropday3);
			tvHoursOfOperation [3] = v.FindViewById<TextView> (Resource.Id.tv_hrophours3);

			tvHoursDay [4] = v.FindViewById<TextView> (Resource.Id.tv_hropday4);
			tvHoursOfOperation [4] = v.FindViewById<TextView> (Resource.Id.tv_hrophours4);

			tvHoursDay [5] = v.FindViewById<TextView> (Resource.Id.tv_hropday5);
			tvHoursOfOperation [5] = v.FindViewById<TextView> (Resource.Id.tv_hrophours5);

			tvHoursDay [6] = v.FindViewById<TextView> (Resource.Id.tv_hropday6);
			tvHoursOfOperation [6] = v.FindViewById<TextView> (Resource.Id.tv_hrophours6);

			tvHoursDay [7] = v.FindViewById<TextView> (Resource.Id.tv_hropday7);
			tvHoursOfOperation [7] = v.FindViewById<TextView> (Resource.Id.tv_hrophours7);

			tvHoursDay [8] = v.FindViewById<TextView> (Resource.Id.tv_hropday8);
			tvHoursOfOperation [8] = v.FindViewById<TextView> (Resource.Id.tv_hrophours8);

			// Both arrays start as empty strings so that the += appends and the
			// Equals(String.Empty) checks below work for every slot.
			String[] hoursOfOperationDay = new String[9];
			String[] hoursOfOperationHours = new String[hoursOfOperationDay.Length];

			for (int i = 0; i < hoursOfOperationDay.Length; i++)
			{
				hoursOfOperationDay [i] = String.Empty;
				hoursOfOperationHours [i] = String.Empty;
			}

			// With no first hours block, every day and hours view is hidden, including slot 0.
			if (String.IsNullOrEmpty (hoursOfOperation1))
			{
				for (int i = 0; i < hoursOfOperationDay.Length; i++)
				{
					if (tvHoursDay [i] != null) 
					{
						tvHoursDay [i].Visibility = ViewStates.Gone;
						tvHoursDay [i].Text = null;
					}
					if (tvHoursOfOperation [i] != null) 
					{
						tvHoursOfOperation [i].Visibility = ViewStates.Gone;
						tvHoursOfOperation [i].Text = null;
					}
				}
			}
			else
			{
				// Only text starting with "<span" or "<html" is parsed as a table; anything else
				// is shown whole in slot 0.
				if (hoursOfOperation1.StartsWith ("<span") ||
				    hoursOfOperation1.StartsWith ("<html"))
				{
					// Remove the \t\r's and convert \n with a space.
					String strHours = hoursOfOperation1.Replace ("\t", "").Replace ("\r", "").Replace ("\n", " ");

					// Index of the row being filled: 0 before any "<tr", then 1 for the first row,
					// 2 for the second, and so on.
					int iPuts = 0;

					// Parse the HTML nodes.
					while (strHours.Length > 0)
					{
						if (strHours.StartsWith ("<"))
						{
							if (strHours.StartsWith ("<tr"))
							{
								iPuts++;
								// Rows past the eighth are all appended into slot 8, which has the
								// last pair of views.
								if (iPuts >= hoursOfOperationDay.Length)
								{
									iPuts = hoursOfOperationDay.Length - 1;
								}

								// Skips the "<tr ...>" tag and then the next tag (the row's first
								// cell), so the text up to the next "</" becomes the day label.
								// Example: "<tr><td>Mon</td><td>9-5</td></tr>" gives day "Mon".
								int iPosLastGT = strHours.IndexOf (">") + 1;
								strHours = strHours.Substring (iPosLastGT, strHours.Length - iPosLastGT);

								iPosLastGT = strHours.IndexOf (">") + 1;
								strHours = strHours.Substring (iPosLastGT, strHours.Length - iPosLastGT);

								int iPos = strHours.IndexOf ("</");
								hoursOfOperationDay [iPuts] += strHours.Substring (0, iPos);
								strHours = strHours.Substring (iPos, strHours.Length - iPos);
							}
							else if (strHours.StartsWith ("<th") ||
							         strHours.StartsWith ("<td"))
							{
								// Later cells in the row go into the hours slot; in the example
								// above, "<td>9-5</td>" adds "9-5" to the hours for row 1.
								int iPosLastGT = strHours.IndexOf (">") + 1;
								strHours = strHours.Substring (iPosLastGT, strHours.Length - iPosLastGT);

								int iPos = strHours.IndexOf ("</t");
								hoursOfOperationHours [iPuts] += strHours.Substring (0, iPos);
								strHours = strHours.Substring (iPos, strHours.Length - iPos);
							}
							else
							{
								// Move past the unnecessary element.
								int iPos = strHours.IndexOf (">") + 1;
								strHours = strHours.Substring (iPos, strHours.Length - iPos);
							}
						}
						else if (strHours.Contains ("<"))
						{
							// Text between tags is appended to the current row's hours; for
							// "9-5<br>late" slot 1 ends up as "9-5 late"-style joined text without
							// a separator.
							int iPos = strHours.IndexOf ("<");
							hoursOfOperationHours [iPuts] += strHours.Substring (0, iPos);
							strHours = strHours.Substring (iPos, strHours.Length - iPos);
						}
						else
						{
							hoursOfOperationHours [iPuts] += strHours;
							strHours = "";
						}
					}
				}
				else
				{
					// Plain-text hours treat carriage returns as line breaks.
					hoursOfOperationHours [0] = hoursOfOperation1.Replace ("\r", "\n");
				}

				// Each slot's day and hours views are shown or hidden on their own, so a row with
				// hours but no day label shows only the hours.
				for (int i = 0; i < hoursOfOperationDay.Length; i++)
				{
					if (tvHoursDay [i] != null) 
					{
						if (hoursOfOperationDay [i].Equals (String.Empty)) 
						{
							tvHoursDay [i].Visibility = ViewStates.Gone;
							tvHoursDay [i].Text = null;
						}
						else
						{
							tvHoursDay [i].Visibility = ViewStates.Visible;
							tvHoursDay [i].Text = hoursOfOperationDay [i];
						}
					}
					if (tvHoursOfOperation [i] != null) 
					{
						if (hoursOfOperationHours [i].Equals (String.Empty))
						{
							tvHoursOfOperation [i].Visibility = ViewStates.Gone;
							tvHoursOfOperation [i].Text = null;
						}
						else
						{
							tvHoursOfOperation [i].Visibility = ViewStates.Visible;
							tvHoursOfOperation [i].Text = hoursOfOperationHours [i];
						}
					}
				}
			}

			// Set the second hours of operation, if present.
			var tvHoursOfOperationSecond = v.FindViewById<TextView> (Resource.Id.tv_hoursofoperation2);
			if (tvHoursOfOperationSecond != null)
			{
				// The second and third hours blocks are never parsed as HTML; they are shown as
				// text with "\r" turned into line breaks.
				if (String.IsNullOrEmpty (hoursOfOperation2))
				{
					tvHoursOfOperationSecond.Visibility = ViewStates.Gone;
					tvHoursOfOperationSecond.Text = null;
				}
				else
				{
					tvHoursOfOperationSecond.Visibility = ViewStates.Visible;
					tvHoursOfOperationSecond.Text = hoursOfOperation2.Replace ("\r", "\n");
				}
			}

			// Set the third hours of operation, if present.
			var tvHoursOfOperationThird = v.FindViewById<TextView> (Resource.Id.tv_hoursofoperation3);
			if (tvHoursOfOperationThird != null)
			{
				if (String.IsNullOrEmpty (hoursOfOperation3))
				{
					tvHoursOfOperationThird.Visibility = ViewStates.Gone;
					tvHoursOfOperationThird.Text = null;
				}
				else
				{
					tvHoursOfOperationThird.Visibility = ViewStates.Visible;
					tvHoursOfOperationThird.Text = hoursOfOperation3.Replace ("\r", "\n");
				}
			}

			var tvCallEmail = v.FindViewById<Android.Widget.Button>(Resource.Id.tv_email);
			// The email button is hidden when the snippet has fewer than four lines or the fourth
			// is empty.
			if (String.IsNullOrEmpty(emailAddress))
			{
				tvCallEmail.Visibility = ViewStates.Gone;
				tvCallEmail.Text = null;

			}
			else
			{
				tvCallEmail.Visibility = ViewStates.Visible;
				tvCallEmail.Text = emailAddress;
			}

			tvCallEmail.Click += Bt_Click;

			var mapImage = v.FindViewById<ImageView>(Resource.Id.mapImage);
			var callImage = v.FindViewById<ImageView>(Resource.Id.callImage);

			// The map and call icons are set from code each time the view is inflated.
			mapImage.SetImageResource(Resource.Drawable.Map);
			callImage.SetImageResource(Resource.Drawable.Call);

			return v;
		}

		void Bt_Click (object sender, EventArgs e)
		{
		}

	}

}
