/*
 * Builds the native Android row for a ManageEBTCell by inflating a layout and filling in the card
 * number, nickname, a status line and the Remove, Verify, Make Default and select controls.
 * Minimum heights and text sizes come from BaseThemeManager, and all user-facing text comes from
 * BaseConfiguration arrays indexed by BaseConfiguration.LangNum. Clicks do not act on the card
 * here; they publish MessagingCenter messages whose sender and message name are the same string
 * and whose argument is the cell's EBTCard value. The shared
 * CurrentUserSingleton.sessionActiveEBTCard decides which row shows the active select icon.
 */
using System;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using Android.Graphics.Drawables;

using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using DraviRia.Extensions;
using DraviRia.Extensions.Views;
using DraviRia.Droid;
using BralaNia.Renderers;
using Config;
using Resource = DraviRia.Droid.Resource;

namespace BralaNia.Renderers
{
    /// <summary>
    /// Subscribers tell actions apart only by message name (NativeEBTSelectedCellAction,
    /// NativeEBTRemoveCellAction, NativeEBTVerifyCellAction, NativeEBTMakeDefaultCellAction), so
    /// renaming one string here means renaming it in every subscriber.
    /// </summary>
    public class NativeManageEBTCellRenderer : ViewCellRenderer
    {
        TextView ebtCardLabel, cardStatusLabel, verifyLabel, makeDefaultLabel, nickNameLabel;
        ImageView defaultEBTCard, imgRemove, imgVerify, imgMakeDefault, imgMakeActive;

        public NativeManageEBTCellRenderer()
        {

        }

        /// <summary>
        /// Inflates a fresh view on each call, then sets texts, sizes, visibility and click
        /// handlers section by section. It relies on item being a ManageEBTCell and context being
        /// an Activity; either cast fails otherwise.
        /// </summary>
        protected override Android.Views.View GetCellCore(Cell item, global::Android.Views.View convertView, ViewGroup parent, Context context)
        {
            var cell = (ManageEBTCell)item;

            cell.IsEnabled = false;
            item.Tapped += Item_Tapped;

            // Inflating with a null root means the layout's own root layout_* attributes are not
            // applied against any parent.
            var view = (context as Activity).LayoutInflater.Inflate(Resource.Layout.NativeEBTCardCell, null);

            var row1 = view.FindViewById<LinearLayout>(Resource.Id.row1);
            // A font-size value from the theme is passed to SetMinimumHeight, so the row's minimum
            // height follows the title font size.
            row1.SetMinimumHeight(BaseThemeManager.FontTitleD);

            var ebtCardLabel = view.FindViewById<TextView>(Resource.Id.ebtCardLabel);
            ebtCardLabel.Text = cell.EBTCard;
            ebtCardLabel.TextSize = BaseThemeManager.FontTitleD;

            // The card label, nickname, status label and select icon all send the same Selected
            // message with this card's number, so tapping anywhere on the text area selects the
            // card.
            ebtCardLabel.Click += delegate (object sender, EventArgs e)
            {
                MessagingCenter.Send<string, string>("NativeEBTSelectedCellAction", "NativeEBTSelectedCellAction", cell.EBTCard);
            };

            // Row2and3
            var row2and3 = view.FindViewById<LinearLayout>(Resource.Id.row2and3);
            // The minimum height of the combined block is the sum of the normal and extra-large
            // font values, one for each inner row.
            row2and3.SetMinimumHeight(BaseThemeManager.FontNormalD + BaseThemeManager.FontXLargeD);

            var row2 = view.FindViewById<LinearLayout>(Resource.Id.row2);
            row2.SetMinimumHeight(BaseThemeManager.FontNormalD);

            var nickNameLabel = view.FindViewById<TextView>(Resource.Id.nickNameLabel);
            nickNameLabel.Text = cell.NickName;
            nickNameLabel.TextSize = BaseThemeManager.FontNormalD;

            nickNameLabel.Click += delegate (object sender, EventArgs e)
            {
                MessagingCenter.Send<string, string>("NativeEBTSelectedCellAction", "NativeEBTSelectedCellAction", cell.EBTCard);
            };

            var row3 = view.FindViewById<LinearLayout>(Resource.Id.row3);
            row3.SetMinimumHeight(BaseThemeManager.FontNormalD);

            var cardStatusLabel = view.FindViewById<TextView>(Resource.Id.cardStatusLabel);

            // Starting empty lets the verification branch below tell whether a default-card prefix
            // was already written.
            cardStatusLabel.Text = "";

            // Status text examples: Defaultcard 1 with Verify 0 gives TextDefaultCard, a space,
            // then TextandNotVerified; Defaultcard 0 with Verify 1 gives just TextVerified.
            if (cell.Defaultcard.ToString() != "0")
            {
                cardStatusLabel.Text = BaseConfiguration.TextDefaultCard[BaseConfiguration.LangNum];
            }

            cardStatusLabel.Click += delegate (object sender, EventArgs e)
            {
                MessagingCenter.Send<string, string>("NativeEBTSelectedCellAction", "NativeEBTSelectedCellAction", cell.EBTCard);
            };

            if (cell.Verify.ToString() == "0")
            {
                if (String.IsNullOrEmpty(cardStatusLabel.Text))
                {
                    cardStatusLabel.Text = BaseConfiguration.TextNotVerified[BaseConfiguration.LangNum];
                }
                else
                {
                    cardStatusLabel.Text += " " + BaseConfiguration.TextandNotVerified[BaseConfiguration.LangNum];
                }
            }
            else
            {
                if (String.IsNullOrEmpty(cardStatusLabel.Text))
                {
                    cardStatusLabel.Text = BaseConfiguration.TextVerified[BaseConfiguration.LangNum];
                }
                else
                {
                    cardStatusLabel.Text += " " + BaseConfiguration.TextandVerified[BaseConfiguration.LangNum];
                }
            }

            cardStatusLabel.TextSize = BaseThemeManager.FontXLargeD;

            // Remove

            var removeLabel = view.FindViewById<TextView>(Resource.Id.removeLabel);
            var imgRemove = view.FindViewById<ImageView>(Resource.Id.imgRemove);

            // Action labels are shown in upper case regardless of how the configured text is
            // stored.
            removeLabel.Text = BaseConfiguration.TextRemove[BaseConfiguration.LangNum].ToUpper();
            removeLabel.TextSize = BaseThemeManager.FontSmallD;

            imgRemove.Click += delegate (object sender, EventArgs e)
            {
                MessagingCenter.Send<string, string>("NativeEBTRemoveCellAction", "NativeEBTRemoveCellAction", cell.EBTCard);
            };

            removeLabel.Click += delegate (object sender, EventArgs e)
            {
                MessagingCenter.Send<string, string>("NativeEBTRemoveCellAction", "NativeEBTRemoveCellAction", cell.EBTCard);
            };

            // Verify

            var verifyLabel = view.FindViewById<TextView>(Resource.Id.verifyLabel);
            var imgVerify = view.FindViewById<ImageView>(Resource.Id.imgVerify);
            var imgVerifyEBTCard = view.FindViewById<ImageView>(Resource.Id.imgVerifyEBTCard);

            verifyLabel.Text = BaseConfiguration.TextVerify[BaseConfiguration.LangNum].ToUpper();
            verifyLabel.TextSize = BaseThemeManager.FontSmallD;
            verifyLabel.SetTextColor(Android.Graphics.Color.Red);

            // The verify controls and their click handlers exist only for an unverified card.
            // Invisible, unlike Gone, keeps their space in the layout so the other actions stay in
            // place.
            if (cell.Verify.Equals("0"))
            {
                imgVerify.Visibility = ViewStates.Visible;
                verifyLabel.Visibility = ViewStates.Visible;
                imgVerifyEBTCard.Visibility = ViewStates.Visible;

                imgVerify.Click += delegate (object sender, EventArgs e)
                {
                    MessagingCenter.Send<string, string>("NativeEBTVerifyCellAction", "NativeEBTVerifyCellAction", cell.EBTCard);
                };

                verifyLabel.Click += delegate (object sender, EventArgs e)
                {
                    MessagingCenter.Send<string, string>("NativeEBTVerifyCellAction", "NativeEBTVerifyCellAction", cell.EBTCard);
                };
            }
            else
            {
                imgVerify.Visibility = ViewStates.Invisible;
                verifyLabel.Visibility = ViewStates.Invisible;
                imgVerifyEBTCard.Visibility = ViewStates.Invisible;
            }

            // Make Default

            var makeDefaultLabel = view.FindViewById<TextView>(Resource.Id.makeDefaultLabel);

            makeDefaultLabel.Text = BaseConfiguration.TextMakeDefault[BaseConfiguration.LangNum].ToUpper();
            makeDefaultLabel.TextSize = BaseThemeManager.FontSmallD;

            var imgMakeDefault = view.FindViewById<ImageView>(Resource.Id.imgMakeDefault);

            // if this is already default card or not verified, then make it invisible
            if (!cell.Defaultcard.Equals("1") && cell.Verify.Equals("1"))
            {
                imgMakeDefault.Visibility = ViewStates.Visible;
                makeDefaultLabel.Visibility = ViewStates.Visible;

                imgMakeDefault.Click += delegate (object sender, EventArgs e)
                {
                    MessagingCenter.Send<string, string>("NativeEBTMakeDefaultCellAction", "NativeEBTMakeDefaultCellAction", cell.EBTCard);
                };

                makeDefaultLabel.Click += delegate (object sender, EventArgs e)
                {
                    MessagingCenter.Send<string, string>("NativeEBTMakeDefaultCellAction", "NativeEBTMakeDefaultCellAction", cell.EBTCard);
                };
            }
            else
            {
                imgMakeDefault.Visibility = ViewStates.Invisible;
                makeDefaultLabel.Visibility = ViewStates.Invisible;
            }

            var imgSelect = view.FindViewById<ImageView>(Resource.Id.selectImage);

            // The select icon is active only when the session's active card equals this cell's
            // EBTCard; a null or empty session value marks every row inactive.
            if (!String.IsNullOrEmpty(CurrentUserSingleton.sessionActiveEBTCard))
            {
                if (CurrentUserSingleton.sessionActiveEBTCard.Equals(cell.EBTCard))
                {
                    imgSelect.SetImageResource(Resource.Drawable.account_select_active);
                }
                else
                {
                    imgSelect.SetImageResource(Resource.Drawable.account_select_inactive);
                }
            }
            else
            {
                imgSelect.SetImageResource(Resource.Drawable.account_select_inactive);
            }

            imgSelect.Click += delegate (object sender, EventArgs e)
            {
                MessagingCenter.Send<string, string>("NativeEBTSelectedCellAction", "NativeEBTSelectedCellAction", cell.EBTCard);
            };

            return view;
        }

        /// <summary>
        /// Raised through the cell's Tapped event; it sends the Selected message with an empty
        /// string instead of a card number, so subscribers receive "" for whole-row taps.
        /// </summary>
        void Item_Tapped(object sender, EventArgs e)
        {
            MessagingCenter.Send<string, string>("NativeEBTSelectedCellAction", "NativeEBTSelectedCellAction", "");
        }

        void EBTVerify()
        {
        }

        void EBTRemove()
        {

        }
    }
}
