/*
 * Declares the delegate signatures that view models use as callback and event types, along with
 * the LoginResponseType enum. The handlers pass benefit lists, map pins, a notification count
 * given as a string, a slider value or a location, and each of them returns void.
 */
using Xamarin.Forms;
using Interfaces;

namespace DraviRia.ViewModels
{
      public delegate void CurrentLocationHandler22(Xamarin.Forms.Maps.Position currentLocation);

      public delegate void ListRefreshHandler(System.Collections.ObjectModel.ObservableCollection<Core.MobileBenefitGroup> benefits);
      public delegate void ListRefreshHandler1(System.Collections.ObjectModel.ObservableCollection<Core.MobileBenefitGroup> benefits);

      public delegate void StoresSliderHandler(int value);
      public delegate void OnNotificationChange(string NotificationCount);
      public delegate void OnBenefitListHandler(System.Collections.ObjectModel.ObservableCollection<Core.MobileBenefit> list);
      public delegate void ShowDisplayActionSheetHandler(IMapModel mapModel);
      

      /// <summary>
      /// Receives the pin list together with a position, a distance range given as a string, and a
      /// flag telling whether that position is the user's own.
      /// </summary>
      public delegate void TextChangedHandler222(System.Collections.ObjectModel.ObservableCollection<IMapModel> pinList,
                                              Xamarin.Forms.Maps.Position currentLocation, string distanceRange, bool isUserLocation);

      public delegate void HandleButton(bool isRALRIVEL);

      public delegate void InfoButtonTouchUpInsideEvent();

      /// <summary>
      /// None comes first, so it is the enum's default value. Being internal, the enum is visible
      /// only within this assembly.
      /// </summary>
      internal enum LoginResponseType { None, SocialLoginError, RALRIVELLoginError, RALRIVELLoginUnAuthorized, RALRIVELLoginAuthorized, }
}
