/*
 * Delegate that passes a slider's new value as an int.
 */
namespace DalsaNor.Interfaces
{
    public delegate void SliderValueChangeEventHandler(int value);
}
