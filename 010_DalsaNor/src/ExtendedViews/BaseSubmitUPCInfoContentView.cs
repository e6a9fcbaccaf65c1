using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Instructions shown on the UPC scan page before a food item is submitted. It takes the
    /// page's view model as binding context: Continue goes on to the submit page, Cancel returns
    /// to the scan result.
    /// </summary>
    public class BaseSubmitUPCInfoContentView : ContentView
    {
        public BaseSubmitUPCInfoContentView()
        {
            var header = new Label { FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center };
            header.SetBinding(Label.TextProperty, "InstructionHeader");

            var step1 = new Label();
            step1.SetBinding(Label.TextProperty, "TextSubmitInstruction1");
            var step2 = new Label();
            step2.SetBinding(Label.TextProperty, "TextSubmitInstruction2");
            var step3 = new Label();
            step3.SetBinding(Label.TextProperty, "TextSubmitInstruction3");

            var cancel = new Button();
            cancel.SetBinding(Button.TextProperty, "TextCancel");
            cancel.SetBinding(Button.CommandProperty, "CancelSubmitUPCCommand");

            var next = new Button();
            next.SetBinding(Button.TextProperty, "TextContinue");
            next.SetBinding(Button.CommandProperty, "ContinueSubmitUPCCommand");

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(20),
                    Spacing = 15,
                    Children = { header, step1, step2, step3, cancel, next }
                }
            };
        }
    }
}
