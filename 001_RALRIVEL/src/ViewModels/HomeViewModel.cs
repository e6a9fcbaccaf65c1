using Xamarin.Forms;
using Config.Constants;
using Config;
using DraviRia;
using DataProvider;
using DraviRia.MobileServiceAgent;
using Core;
using DraviRia.ServiceModels;
using Enums;
using DraviRia.Extensions;
using Autofac;
using Xamarin.Forms.Maps;

namespace RALRIVEL.ViewModels
{
}
