/*
 * Declares ToggleCameraVisibilityChangeEventHandler, with the same bool signature as the numbered
 * variant.
 */
namespace DalsaNor.Interfaces
{
    public delegate void ToggleCameraVisibilityChangeEventHandler(bool isVisible);
}
