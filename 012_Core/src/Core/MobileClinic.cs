/*
 * Classifies a clinic for filtering by building ClinicType from its name and phone number, then
 * mapping each of its four possible strings to a FilterIndex of 11 to 14.
 */
using System;

using DataObjects;

namespace Core
{
    public class MobileClinic : Clinic
    {
        public string ClinicType 
        {
            get 
            {
                string value = "";
                // ClinicName and PhoneNumber must be non-null, since ToUpper and StartsWith are
                // called on them directly; the name test ignores case, so "City hospital" counts.
                if (ClinicName.ToUpper().Contains("HOSPITAL"))
                {
                    value = "Hospital";
                }
                else
                {
                    value = "Clinic";
                }

                // Example: "X Hospital" with a number starting "555" gives "Hospital w/Phone" and
                // index 14; the same name with an "800" number gives "Hospital" and 13.
                if (!PhoneNumber.StartsWith("800") && !PhoneNumber.StartsWith("888"))
                {
                    value += " w/Phone";
                }
                return value;
            }
        }

        public int FilterIndex
        {
            get 
            {
                int value = 0;
                switch(ClinicType)
                {
                    case "Clinic":
                        value = 11;
                        break;
                    case "Clinic w/Phone":
                        value = 12;
                        break;
                    case "Hospital":
                        value = 13;
                        break;
                    case "Hospital w/Phone":
                        value = 14;
                        break;
                    default:
                        value = 0;
                        break;
                }
                return value;
            }
        }
        public string Address => $"{Address1}, {Address2}";		
		
    }
}
