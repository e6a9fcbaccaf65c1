/*
 * Two delegates: one switches the camera session on or off, the other passes an int toggle value.
 */
namespace DalsaNor.Interfaces
{
    public delegate void ToggleCameraSession(bool OnOff);
    public delegate void ToggleValueChangeEventHandler(int value);
}
