/*
 * Decides app-version checks from the IConfiguration resolved through DependencyService on each
 * call: whether the re-check interval has passed, whether the installed version meets the service
 * minimum, and whether a newer one exists. FormatVerNum turns each version string into a
 * comparable number.
 */
using System;
using Interfaces;
using Xamarin.Forms;

namespace DraviRia.Extensions
{
    public static class ApplicationVerionValidator
    {
        public static bool isVersionCheck()
        {
            var iConfiguration = DependencyService.Get<IConfiguration>();

            // True once the last check time plus the interval is at or before now: checked at
            // 10:00 with 30 minutes, it turns true at 10:30.
            if (DateTime.Compare(iConfiguration.LastCheckedApplicationVersionDate.AddMinutes(iConfiguration.NumberOfMinutesBetweenVersionCheck), DateTime.Now) <= 0)
            {
                return true;
            }
            else
                return false;
        }

        public static bool IsMinimumSupported()
        {
            var iConfiguration = DependencyService.Get<IConfiguration>();

            if (FormatVerNum(iConfiguration.AppVersion) >= FormatVerNum(iConfiguration.WebServiceMinimumSupportedAppVersion)) return true;

            return false;
        }

        public static bool IsLatestVersionAvailable()
        {
            var iConfiguration = DependencyService.Get<IConfiguration>();

            if (FormatVerNum(iConfiguration.AppVersion) < FormatVerNum(iConfiguration.WebServiceLatestSupportedAppVersion))
                return true;

            return false;
        }

        private static double FormatVerNum(string verNum)
        {
            // Major, then minor and patch each left-padded to three digits, are joined and parsed:
            // "2.5.13" gives 2005013 and "1.10" gives 1010000. A part longer than three digits is
            // not cut, and text that fails to parse gives 0.
            var x = verNum.Split(new char[] { '.' });
            var m = "0";
            var n = "000";
            var p = "000";
            if (x.Length > 0) m = x[0];
            if (x.Length > 1) n = x[1].PadLeft(3, '0');
            if (x.Length > 2) p = x[2].PadLeft(3, '0');

            double num;
            if (double.TryParse(m + n + p, out num)) return num;
            else return 0;
        }



    }
}
