/*
 * Delegate that passes a bool saying whether a camera toggle should be visible.
 */
namespace DalsaNor.Interfaces
{
    public delegate void ToggleCameraVisibilityChangeEventHandler2(bool isVisible);
}
