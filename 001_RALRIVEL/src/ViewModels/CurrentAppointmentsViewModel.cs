/*
 * Declares InfoButtonTouchUpInsideEvent, a delegate type taking no arguments and returning
 * nothing, in the view-model namespace.
 */
using Xamarin.Forms.Maps;
using Xamarin.Essentials;
using Xamarin.Forms;
using DraviRia;
using MileTix.Resources;
using DraviRia.MobileServiceAgent;
using Core;
using DraviRia.ServiceModels;
using Autofac;
using Enums;
using DraviRia.Extensions;
using Config;

namespace RALRIVEL.ViewModels
{
    public delegate void InfoButtonTouchUpInsideEvent();
}
