using Enums;
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Attached accessibility properties: the label the screen reader announces, whether the
    /// element is in the accessibility tree, and its trait. Label and tree flag are also given to
    /// the Forms AutomationProperties, so every platform announces them.
    /// </summary>
    public static class AccessibilityEffect
    {
        public static readonly BindableProperty AccessibilityLabelProperty =
            BindableProperty.CreateAttached("AccessibilityLabel", typeof(string), typeof(AccessibilityEffect), null,
                propertyChanged: (bindable, oldValue, newValue) => AutomationProperties.SetName(bindable, (string)newValue));

        /// <summary>
        /// True by default: an element is announced unless taken out of the tree.
        /// </summary>
        public static readonly BindableProperty InAccessibleTreeProperty =
            BindableProperty.CreateAttached("InAccessibleTree", typeof(bool), typeof(AccessibilityEffect), true,
                propertyChanged: (bindable, oldValue, newValue) => AutomationProperties.SetIsInAccessibleTree(bindable, (bool)newValue));

        public static readonly BindableProperty AccessibilityTraitsProperty =
            BindableProperty.CreateAttached("AccessibilityTraits", typeof(AccessibilityTraitType), typeof(AccessibilityEffect), null);

        public static string GetAccessibilityLabel(this BindableObject view)
        {
            return (string)view.GetValue(AccessibilityLabelProperty);
        }

        public static void SetAccessibilityLabel(this BindableObject view, string value)
        {
            view.SetValue(AccessibilityLabelProperty, value);
        }

        public static bool GetInAccessibleTree(this BindableObject view)
        {
            return (bool)view.GetValue(InAccessibleTreeProperty);
        }

        public static void SetInAccessibleTree(this BindableObject view, bool value)
        {
            view.SetValue(InAccessibleTreeProperty, value);
        }

        public static void SetAccessibilityTraits(this BindableObject view, AccessibilityTraitType value)
        {
            view.SetValue(AccessibilityTraitsProperty, value);
        }
    }
}
