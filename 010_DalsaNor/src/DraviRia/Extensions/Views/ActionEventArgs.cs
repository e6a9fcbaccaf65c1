/*
 * Contract for event arguments that carry only an integer tag.
 */
namespace DraviRia.Extensions.Views
{
    public interface ActionEventArgs
    {
        int tag { get; set; }
    }
}
