using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Essentials;
using Config.Constants;
using Config;
using DraviRia;
using DraviRia.MobileServiceAgent;
using Core;
using DraviRia.ServiceModels;
using Autofac;
using Enums;
using DraviRia.Extensions;

namespace RALRIVEL.ViewModels
{
}
