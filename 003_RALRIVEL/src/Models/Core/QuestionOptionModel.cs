/*
 * Holds one selectable answer option shown as a radio button. The image name for the option is
 * derived entirely from IsSelected.
 */
using System;
using Newtonsoft.Json;
using Core;

namespace RALRIVEL.Models.Core
{
    [Serializable]
    public class QuestionOptionModel : WCCModel
    {
        public string QuestionID { get; set; }
        public string OptionID { get; set; }
        public string Description { get; set; }
        public string QuestionOrder { get; set; }
        string _imageSourceResource;
        public string ImageSourceResource {
            get
            {
                // The getter works out the image from IsSelected on every read and ignores the
                // backing field. Assigning ImageSourceResource therefore never changes what it
                // returns; to switch the image, set IsSelected instead.
                if (IsSelected)
                {
                    return "radio_on.png";
                }
                else
                {
                    return "radio_off.png";
                } 
            }
            set
            {
                
                if (IsSelected)
                {
                    _imageSourceResource = "radio_on.png";
                }
                else
                {
                    _imageSourceResource = "radio_off.png";
                }
            }
        }
        bool _isSelected = false;
        public bool IsSelected { 
            get
            {
                return _isSelected;
            } 
            set
            {
                // Keeps the backing field consistent with the new selection. No property-change
                // notification is raised here, so a bound view only updates if it reads the value
                // again.
                if (value == true)
                {
                    _imageSourceResource = "radio_on.png";
                }
                else
                {
                    _imageSourceResource = "radio_off.png";
                }

                _isSelected = value;
            }
        }
        public bool IsOption {get; set;}
        public int Index { get; set; }

        /// Parameterless contructor required by Autofac
        /// for Populate() method
        public QuestionOptionModel()
        {
        }
    }
}
