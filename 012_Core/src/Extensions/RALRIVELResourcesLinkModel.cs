/*
 * Holds a message, a tag and a link as strings for Json.NET serialization, with Message and Link
 * mapped to explicit JSON names. Each setter stores its value through string.Format, and the
 * three-argument constructor assigns through those setters.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Extensions
{
    public class RALRIVELResourcesLinkModel : INotifyPropertyChanged
    {
        #region Fields
        private String _message;
        private String _tag;
        private String _link;
        #endregion
        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region Properties
        [JsonProperty("Message")]
        public String Message { 
            get { return _message; } 
            set
            {
                // string.Format with "{0}" turns a null value into an empty string, so after
                // Message = null the getter returns "" rather than null.
                _message = string.Format("{0}", value);
            }
        }

        [JsonProperty("Link")]
        public String Link
        {
            get { return _link; }
            set {
                // Same null-to-empty conversion as Message.
                _link = string.Format("{0}", value);
            }
        }
        /// <summary>
        /// Json.NET still serializes this public property under its own name, Tag, even without a
        /// JsonProperty attribute.
        /// </summary>
        public String Tag
        {
            get { return _tag; }
            set
            {
                _tag = string.Format("{0}", value);
            }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// Assigns through the properties, so null arguments end up as empty strings.
        /// </summary>
        public RALRIVELResourcesLinkModel(String message, String tag, String link)
        {
            Message = message;
            Tag = tag;
            Link = link;
        }
        /// <summary>
        /// Fields stay null until a setter runs, so on an instance built this way the getters can
        /// return null.
        /// </summary>
        public RALRIVELResourcesLinkModel()
        {

        }
        #endregion
        #region Events
        void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
