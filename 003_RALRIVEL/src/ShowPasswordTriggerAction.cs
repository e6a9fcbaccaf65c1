namespace RALRIVEL
{
    using System.ComponentModel;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    /// <summary>
    /// Show password trigger action.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ShowPasswordTriggerAction : TriggerAction<ImageButton>, INotifyPropertyChanged
    {
        /// <summary>
        /// The password starts hidden, so the first tap reveals it.
        /// </summary>
        bool _hidePassword = true;

        /// <summary>
        /// Gets or sets the show icon.
        /// </summary>
        /// <value>The show icon.</value>
        public string ShowIcon { get; set; }

        /// <summary>
        /// Gets or sets the hide icon.
        /// </summary>
        /// <value>The hide icon.</value>
        public string HideIcon { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:RALRIVEL.ShowPasswordTriggerAction"/> hide password.
        /// </summary>
        /// <value><c>true</c> if hide password; otherwise, <c>false</c>.</value>
        public bool HidePassword
        {
            get
            {
                return _hidePassword;
            }
            set
            {
                // The event fires only on a real change, so bindings are not notified again for an
                // unchanged value.
                if (_hidePassword != value)
                {
                    _hidePassword = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HidePassword)));
                }
            }
        }

        /// <summary>
        /// Invoke the specified sender.
        /// </summary>
        /// <param name="sender">Sender.</param>
        protected override void Invoke(ImageButton sender)
        {
            // The icon is picked from the state before it flips. The first tap sets ShowIcon and
            // makes HidePassword false; the second sets HideIcon and makes it true again.
            sender.Source = HidePassword ? ShowIcon : HideIcon;
            HidePassword = !HidePassword;
        }

        /// <summary>
        /// Occurs when property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
