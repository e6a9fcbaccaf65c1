/*
 * Declares a non-generic list that also offers a GenerateMenu call.
 */
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Interfaces
{
    public interface IMenu : IList
    {
        void GenerateMenu();
    }
}
