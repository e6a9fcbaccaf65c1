/*
 * Declares two void delegate types: one receives an observable collection of MobileBenefit items,
 * the other one of MobileBenefitGroup items.
 */
using Xamarin.Forms;
using System.Collections.ObjectModel;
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
    public delegate void OnBenefitListHandler(ObservableCollection<MobileBenefit> list);
    public delegate void ListRefreshHandler(ObservableCollection<MobileBenefitGroup> benefits);
}
