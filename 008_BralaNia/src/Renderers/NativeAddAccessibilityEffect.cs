/*
 * Copies the AccessibilityEffect attached properties onto the native Android control. The label
 * becomes the content description, and the in-tree flag sets focusability and accessibility
 * importance. Values are applied when the effect attaches and again when either property changes,
 * and buttons also lose their hint, all-caps text and focus.
 */
using System;
using BralaNia.Renderers;
using Xamarin.Forms.Platform.Android;

using System.ComponentModel;
using Android.Content;
using Android.Views;
using ExtendedViews;
using Xamarin.Forms;
[assembly: ExportEffect(typeof(NativeAddAccessibilityEffect), "AddAccessibilityEffect")]
namespace BralaNia.Renderers
{
    public class NativeAddAccessibilityEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            try
            {
                Control.ContentDescription = AccessibilityEffect.GetAccessibilityLabel(Element);
                Control.Focusable = AccessibilityEffect.GetInAccessibleTree(Element);
                // Elements left out of the accessibility tree are also marked unimportant so
                // screen readers skip them. Later property changes only update Focusable, not this
                // setting.
                if (!AccessibilityEffect.GetInAccessibleTree(Element)) {
                    Control.ImportantForAccessibility = ImportantForAccessibility.No;
                }
                // For buttons, Focusable is forced off after the in-tree value was applied, so the
                // flag has no effect on buttons.
                if (Control is  Android.Widget.Button) {
                  ((Android.Widget.Button)(Control as Android.Widget.Button)).Hint = "";
                    Control.Focusable = false;
                    ((Android.Widget.Button)(Control as Android.Widget.Button)).SetAllCaps(false);
                    Control.FocusableInTouchMode = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure while setting the properties is written to the console and
                // swallowed, so the element still renders without the effect.
                Console.WriteLine(@"Cannot set property on attached control. Error: {0}", ex.Message);
            }
        }

        protected override void OnDetached()
        {
        }

        protected override void OnElementPropertyChanged(PropertyChangedEventArgs args)
        {
            if (args.PropertyName == AccessibilityEffect.AccessibilityLabelProperty.PropertyName)
            {
                Control.ContentDescription = AccessibilityEffect.GetAccessibilityLabel(Element);

            }
            else if (args.PropertyName == AccessibilityEffect.InAccessibleTreeProperty.PropertyName)
            {
                Control.Focusable = AccessibilityEffect.GetInAccessibleTree(Element);

            }
        }
    }
}
