/*
 * Builds a three-column benefits row whose labels read from the cell's own bindable properties
 * rather than from its binding context, so whoever uses the cell must set or bind those
 * properties. The constructor lays out the grid and calls BenefitColumn once per slot, passing
 * that slot's four properties. Each column is then shown or hidden according to its category
 * value.
 */
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Row of the benefits list holding up to three benefits side by side: for each, the
    /// category, the remaining quantity with its unit, and the description. A benefit without a
    /// category leaves its column empty. The tags are kept for the page; they are not shown.
    /// </summary>
    public class BenefitCell : ViewCell
    {
        /// <summary>
        /// These are slot 1's values. None of the fifteen properties has a CLR wrapper, so they are
        /// reached through SetValue or SetBinding with the property object, and each has an
        /// empty-string default, so an unset slot gives empty text rather than null.
        /// </summary>
        public static readonly BindableProperty BenefitCategoryProperty1 = BindableProperty.Create("BenefitCategory1", typeof(string), typeof(BenefitCell), "");
        public static readonly BindableProperty BenefitQuantityProperty1 = BindableProperty.Create("BenefitQuantity1", typeof(string), typeof(BenefitCell), "");
        public static readonly BindableProperty BenefitUnitProperty1 = BindableProperty.Create("BenefitUnit1", typeof(string), typeof(BenefitCell), "");
        public static readonly BindableProperty BenefitDescriptionProperty1 = BindableProperty.Create("BenefitDescription1", typeof(string), typeof(BenefitCell), "");
        /// <summary>
        /// Slots 2 and 3 repeat the slot 1 set and differ only in the number at the end of each
        /// name.
        /// </summary>
        public static readonly BindableProperty BenefitCategoryProperty2 = BindableProperty.Create("BenefitCategory2", typeof(string), typeof(BenefitCell), "");
        public static readonly BindableProperty BenefitQuantityProperty2 = BindableProperty.Create("BenefitQuantity2", typeof(string), typeof(BenefitCell), "");
        public static readonly BindableProperty BenefitUnitProperty2 = BindableProperty.Create("BenefitUnit2", typeof(string), typeof(BenefitCell), "");
        public static readonly BindableProperty BenefitDescriptionProperty2 = BindableProperty.Create("BenefitDescription2", typeof(string), typeof(BenefitCell), "");
        public static readonly BindableProperty BenefitCategoryProperty3 = BindableProperty.Create("BenefitCategory3", typeof(string), typeof(BenefitCell), "");
        public static readonly BindableProperty BenefitQuantityProperty3 = BindableProperty.Create("BenefitQuantity3", typeof(string), typeof(BenefitCell), "");
        public static readonly BindableProperty BenefitUnitProperty3 = BindableProperty.Create("BenefitUnit3", typeof(string), typeof(BenefitCell), "");
        public static readonly BindableProperty BenefitDescriptionProperty3 = BindableProperty.Create("BenefitDescription3", typeof(string), typeof(BenefitCell), "");
        /// <summary>
        /// No view in this class binds to the tags; they only hold values on the cell.
        /// </summary>
        public static readonly BindableProperty Tag1Property = BindableProperty.Create("Tag1", typeof(string), typeof(BenefitCell), "");
        public static readonly BindableProperty Tag2Property = BindableProperty.Create("Tag2", typeof(string), typeof(BenefitCell), "");
        public static readonly BindableProperty Tag3Property = BindableProperty.Create("Tag3", typeof(string), typeof(BenefitCell), "");

        public BenefitCell()
        {
            // Three equal star columns share the width left after padding and spacing. For
            // example, a 320-wide row loses 10 to padding and 10 to the two gaps, which leaves 100
            // per column.
            var grid = new Grid
            {
                Padding = new Thickness(5),
                ColumnSpacing = 5,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };
            // The arguments after the view are column, then row, so the slots run left to right in
            // row 0.
            grid.Children.Add(BenefitColumn(BenefitCategoryProperty1, BenefitQuantityProperty1, BenefitUnitProperty1, BenefitDescriptionProperty1), 0, 0);
            grid.Children.Add(BenefitColumn(BenefitCategoryProperty2, BenefitQuantityProperty2, BenefitUnitProperty2, BenefitDescriptionProperty2), 1, 0);
            grid.Children.Add(BenefitColumn(BenefitCategoryProperty3, BenefitQuantityProperty3, BenefitUnitProperty3, BenefitDescriptionProperty3), 2, 0);
            View = grid;
        }

        /// <summary>
        /// One benefit: category, "quantity unit" and description, bound to this cell's values.
        /// </summary>
        private View BenefitColumn(BindableProperty category, BindableProperty quantity, BindableProperty unit, BindableProperty description)
        {
            var categoryLabel = new Label { FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center };
            // Each binding names its property by PropertyName and sets source to this, so the path
            // is resolved on the cell itself and the row's BindingContext plays no part.
            categoryLabel.SetBinding(Label.TextProperty, new Binding(category.PropertyName, source: this));

            var amount = new Label { HorizontalTextAlignment = TextAlignment.Center };
            // Quantity and unit are joined with one space: "2" and "gal" give "2 gal", while two
            // empty values give a single space.
            amount.SetBinding(Label.TextProperty, new MultiBinding
            {
                StringFormat = "{0} {1}",
                Bindings =
                {
                    new Binding(quantity.PropertyName, source: this),
                    new Binding(unit.PropertyName, source: this)
                }
            });

            var descriptionLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            descriptionLabel.SetBinding(Label.TextProperty, new Binding(description.PropertyName, source: this));

            var column = new StackLayout { Spacing = 2, Children = { categoryLabel, amount, descriptionLabel } };
            // Visibility follows the category through NotEmptyConverter. A hidden column still
            // owns its star column, so the other slots keep their positions instead of sliding
            // over.
            column.SetBinding(VisualElement.IsVisibleProperty, new Binding(category.PropertyName, source: this, converter: new NotEmptyConverter()));
            return column;
        }
    }
}
