/*
 * Shows the documents in a list whose rows are DocumentCell views bound to each item's fields.
 * Tapping a row copies that document's report URL and name into the view model, runs its selection
 * command, then clears the selection. The back button is sent to DefaultMenuNavigation.
 */
using Core;
using ExtendedViews;
using Interfaces;
using DraviRia.ViewModels;
using Xamarin.Forms;
using DraviRia.Extensions;
using Config;

namespace DraviRia.Views
{
    /// <summary>
    /// This class displays the list of documents and opens the details of the document the user selects
    /// </summary>
    public partial class BaseDocumentsPage : BaseGradientContentPage
    {
        /// <summary>
        /// Returns null when BindingContext is not a BaseDocumentsPageViewModel.
        /// </summary>
        private BaseDocumentsPageViewModel ViewModel => BindingContext as BaseDocumentsPageViewModel;

        public BaseDocumentsPage()
        {
            InitializeComponent();
        }
        public BaseDocumentsPage(IAppContext appContext) : base(appContext)
        {            
            InitializeComponent();

            // Sets the back button caption that pages pushed from this one show. The caption is
            // taken from the localized text array at the current language index.
            NavigationPage.SetBackButtonTitle(this, BaseConfiguration.TextBack[BaseConfiguration.LangNum]);
            	
			// The factory builds a fresh cell for each row. The string binding paths are resolved
			// at runtime against each item, so they must match the item's property names.
			documents.ItemTemplate = new DataTemplate(() =>
			{
				var cell = new DocumentCell();

                cell.SetBinding(DocumentCell.TextProperty, "ReportName");
                cell.SetBinding(DocumentCell.StatusProperty, "CompletedStatusString");
                cell.SetBinding(DocumentCell.StatusImageProperty, "CompletedStatus");
                cell.SetBinding(DocumentCell.DocIDProperty, "SignDocID");
                cell.SetBinding(DocumentCell.CDLIDProperty, "CLDDocID");
                cell.SetBinding(DocumentCell.TagProperty, "Tag");

                return cell;
            });

            if (BindingContext != null)
            {
                imgNoNotification.SetInAccessibleTree(false);
                lblNoNotifications.SetAccessibilityLabel(BaseConfiguration.TextNoNotificationsAreAvailable[BaseConfiguration.LangNum]);
                 if (CurrentUserSingleton.selectedDocuments != null)
                {
                    documents.SetAccessibilityLabel(ViewModel.Items2.Items.ToString());
                }
            }

            documents.HasUnevenRows = true;

            documents.ItemSelected += (sender, e) =>
            {
                // Clearing the selection at the end of the handler raises this event again with a
                // null item, and this check ends that second call.
                if (e.SelectedItem == null)
                    return;

                    var documents = (MobileDocument)e.SelectedItem;
                    if (documents != null)
                    {
                        // The URL and name must be set before the command runs, because the
                        // command reads them from the view model.
                        ViewModel.SelectedReportURL = documents.ReportURL;
                    ViewModel.SelectedReportName = documents.ReportName;
                    ViewModel.SelectedDocumentsCommand.Execute(null);
                    }
                    this.documents.SelectedItem = null;
            };
        }
             
        /// <summary>
        /// Backbutton should invoke the define menu naviagation
        /// </summary>
        /// <returns></returns>
        protected override bool OnBackButtonPressed()
        {
            DefaultMenuNavigation();
            // Returning true marks the back press as handled, so the page is not popped by
            // default.
            return true;
        }
    }
}
