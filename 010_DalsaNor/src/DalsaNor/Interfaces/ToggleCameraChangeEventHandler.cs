/*
 * Delegate that passes the newly selected PhoneCameraType value.
 */
using Enums;

namespace DalsaNor.Interfaces
{
    public delegate void ToggleCameraChangeEventHandler(PhoneCameraType value);
}
