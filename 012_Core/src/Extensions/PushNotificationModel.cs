namespace Extensions
{
    /// <summary>
    /// A received push notification as the app passes it on through MessagingCenter: the title and
    /// text to show, the icon name and the action word ("benefit", "appointment" or
    /// "notification") that says where a tap leads.
    /// </summary>
    public class PushNotificationModel
    {
        public string title { get; set; }
        public string message { get; set; }
        public string icon { get; set; }
        public string action { get; set; }

        public PushNotificationModel(string title, string message, string icon, string action)
        {
            this.title = title;
            this.message = message;
            this.icon = icon;
            this.action = action;
        }
    }
}
