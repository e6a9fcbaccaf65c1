using Xamarin.Forms.Maps;
using Xamarin.Essentials;
using Xamarin.Forms;
using DraviRia;
using MileTix.Resources;
using DraviRia.ServiceModels;
using Config.Constants;
using Autofac;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// Button handler; isRALRIVEL tells whether the RALRIVEL choice was taken.
    /// </summary>
    public delegate void HandleButton(bool isRALRIVEL);
}
