/*
 * Models a dashboard message whose JSON event fields are normalized as they are assigned. Most
 * setters turn null into an empty string. The header is instead re-cased to title case, and the
 * description is also scanned for web addresses in parentheses, which are collected into
 * HyperLinks with their positions. ActionTitle and ActionTitle2 fall back to Action and Action2
 * when their own text is empty, so a message needs only the action text to show a title. The
 * parameterized constructor never sets the action titles.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Globalization;
using Newtonsoft.Json;


namespace Core
{
    public class MobileDashboardMessage : WCCModel
    {
        private String _messageID;
        private String _title;
        private String _description;
        private String _imageName;
        private String _image;
        private String _action;
        private String _action2;
        private String _header;
        private String _footer;
        /// <summary>
        /// Plain flag, neither derived nor normalized here.
        /// </summary>
        private bool isDefault;
        /// <summary>
        /// These start empty so the ActionTitle getters fall back to the action text until a title
        /// is assigned.
        /// </summary>
        private string _actionTitle = string.Empty;
        private string _actionTitle2 = string.Empty;
        private String _tag;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsDefault{
            get
            {
                return isDefault;
            }
            set{
                isDefault=value;
            }
        }
        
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

        [JsonProperty("Title")]
        public String Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = $"{value}";
            }
        }

        [JsonProperty("Event_desc")]
        public String Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = $"{value}";
                // Hyperlinks are extracted from the raw value. A null value leaves HyperLinks as
                // it was.
                if(value != null)
                {
                   ExtractHyperlinks(value);
                }     
                
            }
        }

        [JsonProperty("Event_header")]
        public String Header
        {
            get
            {
                return _header;
            }
            set
            {
                // A null header is ignored and the previous value is kept, unlike the other
                // setters, which store an empty string.
                if (value != null)
                {
                    try
                    {
                        TextInfo textInfo = CultureInfo.CurrentCulture.TextInfo;
                        // Lowercased first because ToTitleCase leaves all-uppercase words
                        // unchanged; "NEW EVENT" becomes "New Event".
                        _header = textInfo.ToTitleCase(value.ToLower());
                    }
                    catch (Exception)
                    {
                        // Falls back to the unmodified text if title casing throws.
                        _header = $"{value}";
                    }
                }
            }
        }

        [JsonProperty("Event_footer")]
        public String Footer
        {
            get
            {
                return _footer;
            }
            set
            {
                _footer = $"{value}";
            }
        }


        [JsonProperty("ImageName")]
        public String ImageName
        {
            get
            {
                return _imageName;
            }
            set
            {
                _imageName = $"{value}";
            }
        }
        [JsonProperty("Image")]
        public String Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = $"{value}";
            }
        }


        [JsonProperty("Event_text")]
        public String Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = $"{value}";
            }
        }

        [JsonProperty("Event_text2")]
        public String Action2
        {
            get
            {
                return _action2;
            }
            set
            {
                _action2 = $"{value}";
            }
        }

        [JsonProperty("Event_ActionTitle")]
        public String ActionTitle
        {
            get
            {
                // An empty title, including one set from null, yields the Action text, which may
                // itself be null.
                if (!string.IsNullOrEmpty(_actionTitle))
                {
                    return _actionTitle;
                }
                else
                {
                    return _action;
                }
            }
            set
            {
                _actionTitle = $"{value}";
            }
        }

        [JsonProperty("Event_ActionTitle2")]
        public String ActionTitle2
        {
            get
            {
                if (!string.IsNullOrEmpty(_actionTitle2))
                {
                    return _actionTitle2;
                }
                else
                {
                    return _action2;
                }
            }
            set
            {
                _actionTitle2 = $"{value}";
            }
        }

        /// <summary>
        /// Null until a non-empty description is assigned; each such assignment replaces it with a
        /// new collection.
        /// </summary>
        public ObservableCollection<HyperlinkInfo> HyperLinks { get; set; }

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


        public MobileDashboardMessage(String messageId, String title, String description, String imageName, String image, String action, String tag, String header,
            String footer, String action2)
        {
            MessageID = messageId;
            Title = title;
            // Assigning Description here also fills HyperLinks.
            Description = description;
            ImageName = imageName;
            Image = image;
            Action = action;
            Tag = tag;
            Header = header;
            Footer = footer;
            Action2 = action2;
        }


        public MobileDashboardMessage()
        {
        }

        public void ExtractHyperlinks(string text)
        {
             // Empty or null text returns without touching HyperLinks, so an earlier collection
             // survives.
             if (!string.IsNullOrEmpty(text))
                {
                // Initialize HyperLinks with a new instance
                HyperLinks = new ObservableCollection<HyperlinkInfo>();
                // Matches an http or https address wrapped in parentheses, stopping at whitespace
                // or a closing parenthesis.
                string pattern = @"\(https?:\/\/[^\s\)]+\)";

            // Use Regex.Matches to find all matches in the text
            foreach (Match match in Regex.Matches(text, pattern))
            {
                // Trimming the parentheses leaves the bare address, which is used for both the
                // shown text and the target.
                string extractedLink = match.Value.Trim('(', ')');
                // Index of the opening parenthesis in the original text, not of the address
                // itself.
                int startIndex = match.Index;
                Console.WriteLine($"Extracted Hyperlink: {extractedLink}, Start Index: {startIndex}");
                var hyperlinkInfo = new HyperlinkInfo();
                hyperlinkInfo.Text = extractedLink;
                hyperlinkInfo.Url = extractedLink;
                hyperlinkInfo.StartIndex = startIndex;

                HyperLinks.Add(hyperlinkInfo);
            }
        }
        }
        
    }
}
