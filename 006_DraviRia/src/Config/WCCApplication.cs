namespace Config
{
    /// <summary>
    /// Application type the app context hands out as ApplicationInstance.
    /// </summary>
    public class WCCApplication : Xamarin.Forms.Application
    {
    }
}
