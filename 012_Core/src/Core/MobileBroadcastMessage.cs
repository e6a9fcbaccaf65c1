/*
 * Holds a broadcast message's ID, text and tag. Each value is stored through an interpolated
 * string, so a null value becomes an empty string.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Core
{
    public class MobileBroadcastMessage : WCCModel
    {
        private String _messageID;
        private String _message;
        private String _tag;

        public event PropertyChangedEventHandler PropertyChanged;

        [JsonProperty("MessageID")]
        public String MessageID
        {
            get
            {
                return _messageID;
            }
            set
            {
                _messageID = $"{value}";
            }
        }

        [JsonProperty("Message")]
        public String Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = $"{value}";
            }
        }

        public String Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = $"{value}";
            }
        }


        /// <summary>
        /// Uses the setters, so null arguments are stored as empty strings.
        /// </summary>
        public MobileBroadcastMessage(String messageId, String message, String tag)
        {
            MessageID = messageId;
            Message = message;
            Tag = tag;
        }


        /// <summary>
        /// Leaves all three fields null until they are set.
        /// </summary>
        public MobileBroadcastMessage()
        {
        }



    }
}
