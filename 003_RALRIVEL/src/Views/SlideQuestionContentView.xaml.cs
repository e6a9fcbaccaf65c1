/*
 * Builds the list of answer options for a slide question, with each row a
 * NutritionEducationQuestionOptionViewCell bound to a QuestionOptionModel's fields. Tapping an
 * unchosen option stores it in CurrentRALRIVELUserSingleton and announces it through
 * MessagingCenter.
 */
using RALRIVEL.Models.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALRIVEL.Views
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class SlideQuestionContentView : ContentView
    {
        public SlideQuestionContentView()
        {
            InitializeComponent();

            this.qlistview.ItemTemplate = new DataTemplate(() =>
            {
                // Create View Cell
                var vc = new ExtendedViews.NutritionEducationQuestionOptionViewCell();
                // Set bindings for the cell properties
                vc.SetBinding(ExtendedViews.NutritionEducationQuestionOptionViewCell.IsOptionProperty, "IsOption");
                vc.SetBinding(ExtendedViews.NutritionEducationQuestionOptionViewCell.IsSelectedProperty, "IsSelected");
                vc.SetBinding(ExtendedViews.NutritionEducationQuestionOptionViewCell.TextProperty, "Description");
                vc.SetBinding(ExtendedViews.NutritionEducationQuestionOptionViewCell.ImageSourceResourceProperty, "ImageSourceResource");
                vc.SetBinding(ExtendedViews.NutritionEducationQuestionOptionViewCell.IndexProperty, "Index");

                return vc;
            });

            this.qlistview.ItemSelected += (sender, e) =>
            {
                var item = e.SelectedItem;

                // Clearing SelectedItem below raises ItemSelected again with null, which ends
                // here.
                if (item == null)
                {
                    return;
                }

                QuestionOptionModel qom = (QuestionOptionModel)item;
                // Taps on an already selected option or on a row that is not an option only clear
                // the highlight and send nothing.
                if (qom.IsSelected || !qom.IsOption)
                {
                    qlistview.SelectedItem = null;
                }
                else
                {
                    // The option is stored before the message goes out, so a subscriber reading
                    // the singleton during the send sees it.
                    RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel = qom;
                    MessagingCenter.Send<string, string>("SlidePageExternal", "SlidePageExternal", "CellAction");
                }
            };
        }
    }
}
