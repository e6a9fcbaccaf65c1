/*
 * Declares SetPulldownSelection, a delegate type that takes a single int and returns nothing.
 */
using Xamarin.Forms;
using Xamarin.Essentials;
using Config;
using DraviRia;
using DraviRia.MobileServiceAgent;
using Core;
using DraviRia.ServiceModels;
using Enums;
using DraviRia.Extensions;
using Autofac;

namespace RALRIVEL.ViewModels
{
    public delegate void SetPulldownSelection(int value);
}
