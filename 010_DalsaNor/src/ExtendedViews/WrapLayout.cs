/*
 * Flows children into rows. OnMeasure adds up widths to find the size the layout needs, and
 * LayoutChildren repeats the same wrapping to place each child. Both skip hidden children, so they
 * take no room.
 */
using System;
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Lays its children out left to right and starts a new row when the next child does not
    /// fit the width; Spacing separates children and rows.
    /// </summary>
    public class WrapLayout : Layout<View>
    {
        /// <summary>
        /// A new spacing redraws the layout through InvalidateLayout.
        /// </summary>
        public static readonly BindableProperty SpacingProperty =
            BindableProperty.Create(nameof(Spacing), typeof(double), typeof(WrapLayout), 6d,
                propertyChanged: (bindable, oldValue, newValue) => ((WrapLayout)bindable).InvalidateLayout());

        public double Spacing
        {
            get { return (double)GetValue(SpacingProperty); }
            set { SetValue(SpacingProperty, value); }
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            double width = 0;
            double height = 0;
            double rowWidth = 0;
            double rowHeight = 0;

            foreach (var child in Children)
            {
                if (!child.IsVisible)
                {
                    continue;
                }
                var size = child.Measure(widthConstraint, heightConstraint).Request;
                // A row wraps only if it already holds a child, so a child wider than the
                // constraint still gets a row of its own. With width 100, Spacing 6 and child
                // widths 40, 40 and 30, the row grows to 40, then 86, and then 122 exceeds 100 and
                // wraps, giving width 86.
                if (rowWidth > 0 && rowWidth + Spacing + size.Width > widthConstraint)
                {
                    width = Math.Max(width, rowWidth);
                    height += rowHeight + Spacing;
                    rowWidth = 0;
                    rowHeight = 0;
                }
                rowWidth += (rowWidth > 0 ? Spacing : 0) + size.Width;
                rowHeight = Math.Max(rowHeight, size.Height);
            }
            width = Math.Max(width, rowWidth);
            // The last row is added without trailing spacing.
            height += rowHeight;

            // Padding is added on top of the size of the rows.
            return new SizeRequest(new Size(width + Padding.HorizontalThickness, height + Padding.VerticalThickness));
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            double left = x;
            double top = y;
            double rowHeight = 0;

            foreach (var child in Children)
            {
                if (!child.IsVisible)
                {
                    continue;
                }
                var size = child.Measure(width, height).Request;
                // left already includes the spacing after the previous child, so this mirrors the
                // wrap test in OnMeasure.
                if (left > x && left + size.Width > x + width)
                {
                    left = x;
                    top += rowHeight + Spacing;
                    rowHeight = 0;
                }
                LayoutChildIntoBoundingRegion(child, new Rectangle(left, top, size.Width, size.Height));
                left += size.Width + Spacing;
                rowHeight = Math.Max(rowHeight, size.Height);
            }
        }
    }
}
