namespace ExtendedViews
{
    /// <summary>
    /// Separate from DraviRia.Extensions.Views.ActionEventArgs despite matching members.
    /// </summary>
    public interface ActionEventArgs
    {
        int tag { get; set; }
    }
}
