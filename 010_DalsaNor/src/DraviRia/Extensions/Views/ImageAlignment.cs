/*
 * Says whether an image sits on the left or the right side.
 */
namespace DraviRia.Extensions.Views
{
    public enum ImageAlignment
    {
        Left,
        Right
    }
}
