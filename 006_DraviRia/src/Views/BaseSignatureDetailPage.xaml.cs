/*
 * Drives the signature page. It shows a list of signee options where at most one can be selected,
 * a signature pad whose drawing is saved as a Base64 PNG, and a web view that passes http links to
 * the system. Picking an option toggles it, clears the others, stores its SigneeID on the view
 * model and replaces Items2. Saving writes the image into BaseConfiguration's upload fields and
 * then runs SaveCommand. The view model's static OnSignatureChange event clears the pad.
 */
using System;
using DraviRia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DraviRia.Extensions;
using System.Collections.Generic;
using Enums;
using Interfaces;
using System.Linq;
using Config;
using DraviRia.Resx;
using SignaturePad.Forms;
using System.IO;
using ExtendedViews;
using Core;

namespace DraviRia.Views
{
    public partial class BaseSignatureDetailPage : BaseGradientContentPage
    {



        public BaseSignatureDetailPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();

            // Removing the handler before adding it means repeated binding-context changes leave
            // exactly one subscription to the static event.
            BindingContextChanged += (sender, e) =>
            {
                if (this.BindingContext != null)
                {
                    BaseSignatureDetailPageViewModel.OnSignatureChange -= OnSignatureChanged;
                    BaseSignatureDetailPageViewModel.OnSignatureChange += OnSignatureChanged;
                }
            };


            // Each row is a SignatureOptionCell bound to the item's Description, IsSelected and
            // ImageSourceResource.
            acceptListView.ItemTemplate = new DataTemplate(() =>
            {
                var t = new SignatureOptionCell();
                t.SetBinding(SignatureOptionCell.TextProperty, "Description");
                t.SetBinding(SignatureOptionCell.IsSelectedProperty, "IsSelected");
                t.SetBinding(SignatureOptionCell.ImageSourceResourceProperty, "ImageSourceResource");
                return t;
            });

            acceptListView.ItemSelected += (sender, e) =>
            {
                MobileSigneeOption SelectedSigneeOp = (MobileSigneeOption)acceptListView.SelectedItem;
                var lt = new List<MobileSigneeOption>();
                // Tapping the selected option deselects it and sets SigneeID to an empty string.
                // Tapping another option selects it and deselects all the rest, so at most one
                // item stays selected.
                if (SelectedSigneeOp != null)
                {
                    if (ViewModel.Items2 == null) return;
                    foreach (MobileSigneeOption item in ViewModel.Items2.Items)
                    {
                        if (item.SigneeID.Equals(SelectedSigneeOp.SigneeID))
                        {
                            item.IsSelected = item.IsSelected == true ? false : true;
                            ViewModel.SigneeID = (item.IsSelected == true) ? item.SigneeID : "";
                        }
                        else
                        {
                            item.IsSelected = false;
                        }
                        lt.Add(item);
                    }
                    // Resetting SelectedItem to null lets the same row raise ItemSelected again
                    // when tapped. The reset re-enters this handler with a null item, which the
                    // outer check ignores.
                    if (e.SelectedItem == null) return;
                    ((ListView)sender).SelectedItem = null;
                    // Continue is shown only while an option is left selected after the toggle.
                    ViewModel.ShowContinue = lt.Where(x => x.IsSelected == true).Count() > 0 ? true : false;
                    // A new SignatureOptionItemList holding the toggled items replaces Items2 as a
                    // whole.
                    ViewModel.Items2 = new SignatureOptionItemList(lt) { };
                }
            };

            // Navigation to any URL starting with "http", https included, opens through
            // Device.OpenUri and is cancelled in the web view. Errors from opening are swallowed,
            // and other schemes load normally.
            webview.Navigating += (s, e) =>
            {
                if (e.Url.StartsWith("http"))
                {
                    try
                    {
                        Device.OpenUri(new Uri(e.Url));
                    }
                    catch (Exception)
                    {

                    };
                    e.Cancel = true;
                }
            };
        }

        BaseSignatureDetailPageViewModel ViewModel
        {
            get { return BindingContext as BaseSignatureDetailPageViewModel; }
        }

        /// <summary>
        /// The argument is not used; each event simply clears the pad.
        /// </summary>
        async void OnSignatureChanged (bool base64String)
        {
            
            PadView.Clear();
        }

        async void SaveButtonClicked(object sender, EventArgs e)
        {
            var svpImg = new SignaturePadView { BackgroundColor = Color.White, StrokeColor = Color.Black };
            // The PNG stream is read into a buffer sized to its length, then Base64-encoded.
            Stream txtFromFile = await PadView.GetImageStreamAsync(SignatureImageFormat.Png, true, true);
            if (txtFromFile != null && txtFromFile != null)
            {
                // Nothing is saved when the pad gives no stream or an empty one.
                if (txtFromFile.Length > 0)
                {
                    byte[] txtFromBytes = new byte[txtFromFile.Length];
                    txtFromFile.Read(txtFromBytes, 0, Convert.ToInt32(txtFromFile.Length));
                    string txtFrom = Convert.ToBase64String(txtFromBytes);

                    if (!string.IsNullOrEmpty(txtFrom))
                    {
                        // The upload fields are set before SaveCommand runs, so the command sees
                        // this signature with the file type png.
                        global::Config.BaseConfiguration.UploadDocumentsBase64 = txtFrom; 
                        global::Config.BaseConfiguration.UploadDocumentsFileType = "png";
                        ViewModel.SaveCommand.Execute(null);
                    }
                }
            }
        }


     
        void ClearButtonClicked(object sender, EventArgs e)
        {
            // Only resets IsSignatureAvailable on the view model; the pad is not touched here.
            ViewModel.IsSignatureAvailable = false;
        }


        void AgreedButtonClicked(object sender, EventArgs e)
        {
            // Acceptance is ignored while the view model is refreshing.
            if (!ViewModel.IsRefreshing)
            {
                ViewModel.IsAccepted = true;
            }
        }

        void PadView_Focused(object sender, FocusEventArgs e)
        {
        }
    }
}
