namespace RALRIVEL
{
    /// <summary>
    /// Video source of a VideoPlayer; ResourceVideoSource names a video shipped with the app.
    /// </summary>
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public abstract class VideoSource : Xamarin.Forms.Element
    {
    }
}
