/*
 * Declares an empty class with only a parameterless constructor and no members.
 */
using Xamarin.Forms;
using RALRIVEL.Models.Core;
using System.Runtime.CompilerServices;
using DraviRia.ViewModels;

namespace RALRIVEL.Interfaces
{
    public class IWICViewModel
    {
        public IWICViewModel()
        {
        }
    }
}
