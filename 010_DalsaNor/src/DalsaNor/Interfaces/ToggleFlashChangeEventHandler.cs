/*
 * Delegate that passes the newly selected PhoneFlashType value.
 */
using Enums;

namespace DalsaNor.Interfaces
{
    public delegate void ToggleFlashChangeEventHandler(PhoneFlashType value);
}
