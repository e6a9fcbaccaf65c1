/*
 * Describes one signee choice with an ID, a description and a selection flag, and picks a
 * radio-button image name from that flag.
 */
using System;
 using System.ComponentModel;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Core
{
    public class MobileSigneeOption : WCCModel
    {
        private String _signeeID;
        private String _description;
        private bool _selected;
        private string _imageSourceResource;
        public event PropertyChangedEventHandler PropertyChanged;

        [JsonProperty("SigneeID")]
        public String SigneeID
        {
            get
            {
                return _signeeID;
            }
            set
            {
                // Interpolation stores null as an empty string, the same as for Description.
                _signeeID = $"{value}";
            }
        }

        [JsonProperty("Description")]
        public String Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = $"{value}";
            }
        }

        public bool IsSelected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
            }
        }

        /// <summary>
        /// Computed on each read from IsSelected, so it follows the flag without storing a value of
        /// its own.
        /// </summary>
        public string ImageSourceResource
        {
            get
            {
                if (!IsSelected)
                    return "radio_off.png";
                return "radio_on.png";
            }
        }


        public MobileSigneeOption(String signeeID, String description,bool isSelected)
        {
            SigneeID = signeeID;
            Description = description;
            // Set through the property. No change notification is raised for it or for
            // ImageSourceResource.
            IsSelected = isSelected;
        }


        public MobileSigneeOption()
        {
        }
    }
}
