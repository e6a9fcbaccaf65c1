/*
 * Renders BorderlessEntry on Android with a rounded outline in the theme colour instead of the
 * native background, and adds a lock icon at the right edge for password fields. The icon has two
 * touch targets: a tap on its right half runs the entry's ShowInfoTextCommand, and a tap on its
 * left half toggles masking and swaps the icon. The toggle also stores the choice in
 * Config.BaseConfiguration.IsPasswordVisible, so later password entries start with the matching
 * icon. Theme colours come from the IThemeManager dependency service.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using AndroidX.Core.Content.Resources;
using DraviRia.Droid;
using DraviRia.Extensions.Views;
using BralaNia.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using Resource = DraviRia.Droid.Resource;

[assembly: ExportRenderer(typeof(BorderlessEntry), typeof(NativeBorderlessEntryRenderer))]
namespace BralaNia.Renderers
{
    public class NativeBorderlessEntryRenderer : EntryRenderer, Android.Views.View.IOnTouchListener
    {
        /// <summary>
        /// This field is static, so all instances share the icon from the most recently set-up
        /// password entry. OnTouch uses its intrinsic width to locate the tap zone.
        /// </summary>
        private static Drawable drawableRight;
        /// <summary>
        /// Set only for password fields; OnTouch ignores icon taps unless it is true.
        /// </summary>
        private bool isSecured;


        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            try
            {
                base.OnElementChanged(e);
                if (Control != null)
                {
                    var view = (BorderlessEntry)Element;
                    var themeManager = DependencyService.Get<Interfaces.IThemeManager>();
                    Control.Background = new ColorDrawable(Android.Graphics.Color.Transparent);

                    var androidColor = themeManager.NavigationBarBackgroundColor.ToAndroid();
                    // Writes the theme colour back to the Forms element's BorderColor, while the
                    // outline drawn below reads the theme directly.
                    view.BorderColor = androidColor.ToColor();

                    view.CornerRadius = Convert.ToSingle(view.CornerRadius);

                    // Uses 10 pixels of horizontal padding; password fields later widen the right
                    // padding to 70 to leave room for the icon.
                    Control.SetPadding(10, 0, 10, 0);
                    var textview = Control;
                    GradientDrawable shape = new GradientDrawable();

                    shape.SetColor((int)themeManager.TextFieldEntryBackgroundColor.ToAndroid());
                    shape.SetCornerRadius(10);
                    shape.SetStroke(2, themeManager.NavigationBarBackgroundColor.ToAndroid());
                    textview.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;

                    textview.SetBackground(shape);


                    // A field counts as secured when IsPassword is set or when its placeholder
                    // contains the English or Spanish word for password.
                    if (view.IsPassword || view.Placeholder.Contains("Password") || view.Placeholder.Contains("Contraseña"))
                    {
                        isSecured = true;
                        // The starting icon follows the shared visibility flag rather than this
                        // entry's IsPassword, so a new field shows the state of the last toggle.
                        if (Config.BaseConfiguration.IsPasswordVisible)
                        {
                            Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, GetDrawable1("baseline_unlock_open_info_48pt"), null);

                        }
                        else
                        {
                            Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, GetDrawable1("baseline_lock_info_48pt"), null);

                        }
                        Control.CompoundDrawablePadding = 5;
                        // Index 2 of the compound drawables is the end (right) drawable that was
                        // just set.
                        drawableRight = Control.GetCompoundDrawables()[2];
                        Control.SetPadding(Control.PaddingLeft, 5, 70, 5);
                        Control.SetOnTouchListener(this);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(" Failed to creating the NativeBorderless Entry:- " + ex);
            }
        }

        protected void HideKeyboard()
        {
            var inputManager = (Android.Views.InputMethods.InputMethodManager)Android.App.Application.Context.GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(EditText.WindowToken, 0);
        }
        private Drawable GetDrawable1(String imageEntryImage)
        {
            // Only the exact lock-info name keeps the black lock drawable; any other name gives
            // the unlock drawable.
            Drawable drawable = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.baseline_lock_black_48pt, null);
            if (!imageEntryImage.Equals("baseline_lock_info_48pt"))
            {
                drawable = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.baseline_unlock_open_info_48pt, null);
            }
            drawable.SetBounds(0, 0, 20, 20);
            return drawable;
        }
        public bool OnTouch(Android.Views.View v, MotionEvent e)
        {
            if (v is Android.Widget.EditText && e.Action == MotionEventActions.Up)
            {
                Android.Widget.EditText mEditText = (Android.Widget.EditText)v;
                // Worked example: with width 400, right padding 70 and icon width 48, the hit zone
                // runs from x 282 to 330. A tap above 306 falls in the right half and shows info
                // text; a tap from 282 to 306 toggles masking.
                if (e.GetX() > (mEditText.Width - mEditText.PaddingRight - drawableRight.IntrinsicWidth) && e.GetX() < (mEditText.Width - mEditText.PaddingRight) && isSecured)
                {
                    if (e.GetX() > (mEditText.Width - mEditText.PaddingRight - (drawableRight.IntrinsicWidth / 2)))
                    {
                        var borderlessEntry = (BorderlessEntry)Element;
                        borderlessEntry.ShowInfoTextCommand?.Execute(null);
                    }
                    else
                    {
                        // The icon set here shows the state after the toggle, so a masked field
                        // that becomes visible gets the unlock icon.
                        if (Element.IsPassword)
                        {
                            Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, GetDrawable1("baseline_unlock_open_info_48pt"), null);
                            Config.BaseConfiguration.IsPasswordVisible = true;
                        }
                        else
                        {
                            Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, GetDrawable1("baseline_lock_info_48pt"), null);
                            Config.BaseConfiguration.IsPasswordVisible = false;
                        }
                        Element.IsPassword = !Element.IsPassword;
                        // Hiding the keyboard, clearing focus and returning true consume the tap,
                        // so the EditText does not also handle it.
                        HideKeyboard();
                        Control.ClearFocus();

                        return true;
                    }
                }

            }
            // Returning false lets the EditText handle every other touch normally.
            return false;
        }
    }
}
