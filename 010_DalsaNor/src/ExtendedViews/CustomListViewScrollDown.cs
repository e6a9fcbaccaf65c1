/*
 * Delegate that passes a bool saying whether the list is scrolled down.
 */
namespace ExtendedViews
{
    public delegate void CustomListViewScrollDown(bool isDown);
}
