/*
 * Delegate that passes a bool saying whether the pins should be refreshed.
 */
namespace ExtendedViews
{
    public delegate void RefreshPins(bool isRefresh);
}
