using Xamarin.Forms;

namespace DraviRia.Extensions.Views
{
    /// <summary>
    /// Row of the manage-cards list: the card number and nickname, with the card's actions. Each
    /// action sends the card number through MessagingCenter under the same names the native
    /// Android row uses, so the manage-cards view model handles both alike.
    /// </summary>
    public class ManageEBTCell : ViewCell
    {
        /// <summary>
        /// The field names differ from the registered names; bindings use the registered ones, such
        /// as "EBTCard" and "Defaultcard".
        /// </summary>
        public static readonly BindableProperty EBTCarProperty = BindableProperty.Create(nameof(EBTCard), typeof(string), typeof(ManageEBTCell), "");
        public static readonly BindableProperty TagProperty = BindableProperty.Create(nameof(Tag), typeof(object), typeof(ManageEBTCell), null);
        public static readonly BindableProperty VerifyProperty = BindableProperty.Create(nameof(Verify), typeof(string), typeof(ManageEBTCell), "");
        public static readonly BindableProperty Tag2Property = BindableProperty.Create(nameof(Tag2), typeof(object), typeof(ManageEBTCell), null);
        public static readonly BindableProperty DefaultEBTCarProperty = BindableProperty.Create(nameof(Defaultcard), typeof(string), typeof(ManageEBTCell), "");
        public static readonly BindableProperty Tag3Property = BindableProperty.Create(nameof(Tag3), typeof(object), typeof(ManageEBTCell), null);
        public static readonly BindableProperty NickNameProperty = BindableProperty.Create(nameof(NickName), typeof(string), typeof(ManageEBTCell), "");
        /// <summary>
        /// The tag values are not read or shown by this cell.
        /// </summary>
        public static readonly BindableProperty Tag4Property = BindableProperty.Create(nameof(Tag4), typeof(object), typeof(ManageEBTCell), null);

        public string EBTCard { get => (string)GetValue(EBTCarProperty); set => SetValue(EBTCarProperty, value); }
        public object Tag { get => GetValue(TagProperty); set => SetValue(TagProperty, value); }
        /// <summary>"0" while the card is not verified.</summary>
        public string Verify { get => (string)GetValue(VerifyProperty); set => SetValue(VerifyProperty, value); }
        public object Tag2 { get => GetValue(Tag2Property); set => SetValue(Tag2Property, value); }
        /// <summary>"1" for the default card.</summary>
        public string Defaultcard { get => (string)GetValue(DefaultEBTCarProperty); set => SetValue(DefaultEBTCarProperty, value); }
        public object Tag3 { get => GetValue(Tag3Property); set => SetValue(Tag3Property, value); }
        public string NickName { get => (string)GetValue(NickNameProperty); set => SetValue(NickNameProperty, value); }
        public object Tag4 { get => GetValue(Tag4Property); set => SetValue(Tag4Property, value); }

        public ManageEBTCell()
        {
            var card = new Button();
            card.SetBinding(Button.TextProperty, new Binding(nameof(EBTCard), source: this));
            card.Clicked += (sender, e) => Send("NativeEBTSelectedCellAction", EBTCard);

            var nickName = new Label();
            nickName.SetBinding(Label.TextProperty, new Binding(nameof(NickName), source: this));

            var verify = new Button { Text = Config.BaseConfiguration.TextVerify[Config.BaseConfiguration.LangNum] };
            verify.Clicked += (sender, e) => Send("NativeEBTVerifyCellAction", EBTCard);

            // These labels are fixed English text, unlike Verify, which follows LangNum.
            var makeDefault = new Button { Text = "Make default" };
            makeDefault.Clicked += (sender, e) => Send("NativeEBTMakeDefaultCellAction", EBTCard);

            var editNickname = new Button { Text = "Edit nickname" };
            // The card and nickname are joined with an underscore: card "1234" with nickname
            // "Home" sends "1234_Home".
            editNickname.Clicked += (sender, e) => Send("NativeEBTEditNicknameCellAction", EBTCard + "_" + NickName);

            var remove = new Button { Text = "Remove" };
            remove.Clicked += (sender, e) => Send("NativeEBTRemoveCellAction", EBTCard);

            // An unverified card offers only verification; a verified one its other actions, and
            // the default card cannot be made default again.
            PropertyChanged += (sender, e) =>
            {
                // Visibility changes only when one of these two values changes. Until then every
                // button shows. An empty Verify counts as verified. Remove is always shown.
                if (e.PropertyName == nameof(Verify) || e.PropertyName == nameof(Defaultcard))
                {
                    var verified = Verify != "0";
                    verify.IsVisible = !verified;
                    editNickname.IsVisible = verified;
                    makeDefault.IsVisible = verified && Defaultcard != "1";
                }
            };

            View = new StackLayout
            {
                Padding = new Thickness(10, 5),
                Children =
                {
                    card,
                    nickName,
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { verify, makeDefault, editNickname, remove } }
                }
            };
        }

        private static void Send(string message, string argument)
        {
            // The message name also serves as the sender, so a subscriber must use string as both
            // the sender and the argument type.
            MessagingCenter.Send<string, string>(message, message, argument);
        }
    }
}
