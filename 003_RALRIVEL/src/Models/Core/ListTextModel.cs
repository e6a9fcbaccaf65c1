/*
 * Represents one line of slide text. Assigning TextTypeID turns its numeric type code into a set
 * of layout flags: line, bullet, paragraph size, link, image, and top and bottom spacing.
 * Assigning Index then adjusts the top spacing of bullets, so that only the first bullet in a run
 * gets a gap above it. Index parses the stored type code, so TextTypeID must be assigned before
 * Index; otherwise int.Parse receives null and throws. The ListText setter also normalizes
 * whitespace in the incoming text.
 */
using Newtonsoft.Json;
using Core;
using System;
using Xamarin.Forms;
using Enums;

namespace RALRIVEL.Models.Core
{
    [Serializable]
    public class ListTextModel : WCCModel
    {
        private string _listText;
        [JsonProperty("ListText")]
        public string ListText {
            get
            {
                return _listText;
            }
            set
            {
                // A null assignment is ignored, so the previous text stays as it was instead of
                // being cleared.
                if (value != null)
                {
                    // Trim removes the outer whitespace, then each non-overlapping pair of spaces
                    // is removed from left to right. For example, "a   b" with three spaces
                    // becomes "a b", and "a    b" with four spaces becomes "ab".
                    _listText = value.Trim().Replace("  ", "");
                }
            }
        }

        [JsonProperty("SlideInternalSecs")]
        public string SlideInternalSecs { get; set; }

        public bool IsLine { get;set; }
        public bool IsLink { get; set; }
        public string Link { get; set; }
        public bool IsBullet { get; set; }
        public bool IsParagraphLarge { get; set; }
        public bool IsParagraphDefault { get; set; }
        public bool IsImage { get; set; }
        private string _textTypeID;
        [JsonProperty("TextTypeID")]
        public string TextTypeID
        {
            get
            {
                return _textTypeID;
            }
            set
            {
                // The raw code is stored before parsing, so the getter returns it even when
                // int.Parse throws on a non-numeric value.
                _textTypeID = value;
                if (value != null)
                {
                    // A code that is not numeric throws FormatException. A numeric code that
                    // matches no case falls to default and leaves every flag unchanged.
                    switch (int.Parse(value))
                    {
                        // Each case assigns every flag explicitly, so switching a line from one
                        // type to another never leaves stale flags from the earlier type.
                        case (int)TextTypeEnum.LINE:
                            this.IsBullet = false;
                            this.IsParagraphDefault = false;
                            this.IsParagraphLarge = false;
                            this.IsLine = true;
                            // A line gets space above it only.
                            this.IsTopSpacingRequired = true;
                            this.IsBottomSpacingRequired = false;
                            this.IsLink = false;
                            this.IsImage = false;
                            break;
                        case (int)TextTypeEnum.BULLET:
                            // Bullets start with no spacing at all; the Index setter then gives
                            // the first bullet its top gap.
                            this.IsBullet = true;
                            this.IsParagraphDefault = false;
                            this.IsParagraphLarge = false;
                            this.IsLine = false;
                            this.IsLink = false;
                            this.IsTopSpacingRequired = false;
                            this.IsBottomSpacingRequired = false;
                            this.IsImage = false;
                            break;
                        case (int)TextTypeEnum.PARAGRAPHDEFAULT:
                            this.IsParagraphLarge = false;
                            this.IsParagraphDefault = true;
                            this.IsBullet = false;
                            this.IsLine = false;
                            this.IsLink = false;
                            this.IsTopSpacingRequired = true;
                            this.IsBottomSpacingRequired = true;
                            this.IsImage = false;
                            break;
                        case (int)TextTypeEnum.PARAGRAPHLARGE:
                            this.IsParagraphLarge = true;
                            this.IsParagraphDefault = false;
                            this.IsBullet = false;
                            this.IsLine = false;
                            this.IsLink = false;
                            this.IsTopSpacingRequired = true;
                            this.IsBottomSpacingRequired = true;
                            this.IsImage = false;
                            break;
                        // URL and IMAGEURL both set IsLink, and only IsImage tells them apart, so
                        // consumers must check IsImage first.
                        case (int)TextTypeEnum.URL:
                            this.IsParagraphLarge = false;
                            this.IsParagraphDefault = false;
                            this.IsBullet = false;
                            this.IsLine = false;
                            this.IsLink = true;
                            this.IsTopSpacingRequired = true;
                            this.IsBottomSpacingRequired = true;
                            this.IsImage = false;
                            break;
                        case (int)TextTypeEnum.IMAGEURL: // Image with Link
                            this.IsParagraphLarge = false;
                            this.IsParagraphDefault = false;
                            this.IsBullet = false;
                            this.IsLine = false;
                            this.IsLink = true;
                            this.IsTopSpacingRequired = true;
                            this.IsBottomSpacingRequired = true;
                            this.IsImage = true;
                            break;
                        // Unknown type codes keep whatever flags were set before.
                        default:
                            break;
                    }
                }
            }
        }

        private int _index;
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                // This requires TextTypeID to have been assigned, because parsing a null code
                // throws ArgumentNullException.
                int textType = int.Parse(_textTypeID);
                // For example, a bullet at index 0 gets top spacing and bullets at indexes 1 and 2
                // do not. Non-bullet types keep the spacing their TextTypeID set.
                if (textType == (int)TextTypeEnum.BULLET && value == 0)
                {
                    this.IsTopSpacingRequired = true;
                }
                else if (textType == (int)TextTypeEnum.BULLET && value != 0)
                {
                    this.IsTopSpacingRequired = false;
                }
            }
        }

        /// <summary>
        /// These two spacing flags are written by the TextTypeID and Index setters rather than read
        /// from JSON.
        /// </summary>
        public bool IsTopSpacingRequired { get; set; }
        public bool IsBottomSpacingRequired { get; set; }
        public string ListTextImage { get; set; }
        public ImageSource ListImageSource { get; set; }
        /// Parameterless contructor required by Autofac
        /// for Populate() method
        public ListTextModel()
        {
        }
    }
}
