/*
 * Its signature matches the EventHandler pattern, so FBLogin can be attached directly to an event
 * such as a button click.
 */
using System;

namespace DalsaNor.Interfaces
{
    public interface IFBEventHandler 
    {
        void FBLogin(object sender, EventArgs args);
    }
}
