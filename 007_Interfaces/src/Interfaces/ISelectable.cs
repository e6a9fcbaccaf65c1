/*
 * Declares a single read-write flag that marks whether an item is selected.
 */
namespace Interfaces
{
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }
}
