/*
 * Declares an empty class that has only a parameterless constructor.
 */
namespace RALRIVEL.Interfaces
{
    public class IWICViewModel
    {
        public IWICViewModel()
        {
        }
    }
}
