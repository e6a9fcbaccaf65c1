using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Instructions shown on the upload documents page before a document is chosen. It takes
    /// the page's view model as binding context; Continue goes on to choosing the document.
    /// </summary>
    public class BaseUploadDocumentInfoPage : ContentView
    {
        public BaseUploadDocumentInfoPage()
        {
            var header = new Label { FontAttributes = FontAttributes.Bold };
            header.SetBinding(Label.TextProperty, "Instruction");

            var step1 = new Label();
            step1.SetBinding(Label.TextProperty, "InstructionStep1");
            var step2 = new Label();
            step2.SetBinding(Label.TextProperty, "InstructionStep2");
            var step3 = new Label();
            step3.SetBinding(Label.TextProperty, "InstructionStep3");

            var next = new Button();
            next.SetBinding(Button.TextProperty, "TextContinue");
            next.SetBinding(Button.CommandProperty, "ContinueCommand");

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(20),
                    Spacing = 15,
                    Children = { header, step1, step2, step3, next }
                }
            };
        }
    }
}
