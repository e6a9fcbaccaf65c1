/*
 * List cell action contract whose event carries a latitude and longitude as doubles.
 */
using System;

namespace DalsaNor.Interfaces
{
    public interface IMyCellAction
    {
        event EventHandler<IActionEventArgs> actionInvoked;
    }

    public interface IActionEventArgs
    {
        double lat { get; set; }
        double lng { get; set; }
    }
}
