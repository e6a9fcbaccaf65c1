/*
 * Defines six lesson slide kinds, numbered 0 to 5, as singleton WCCEnum instances; NONE holds 0,
 * and the others run from ListItem at 1 to QA at 5.
 */
using System.Collections.Generic;
namespace Enums
{
    public class LessonSlideType : WCCEnum
    {
        public static LessonSlideType NONE { get; } = new LessonSlideType(0, "None");
        public static LessonSlideType LISTITEMSLIDETYPE { get; } = new LessonSlideType(1, "ListItem");
        public static LessonSlideType IMAGESLIDETYPE { get; } = new LessonSlideType(2, "Image");
        public static LessonSlideType VIDEOSLIDETYPE { get; } = new LessonSlideType(3, "Video");
        /// <summary>
        /// The display name contains a space, "External Link", so it does not match the property
        /// name.
        /// </summary>
        public static LessonSlideType EXTERNALLINKSLIDETYPE { get; } = new LessonSlideType(4, "External Link");
        public static LessonSlideType QASLIDETYPE { get; } = new LessonSlideType(5, "QA");
        public LessonSlideType(int val, string name): base(val, name) {
            Value = val;
            Name = name;
        }

        /// <summary>
        /// Lists the five kinds numbered 1 to 5 and leaves out NONE, so code walking this sequence
        /// never meets value 0.
        /// </summary>
        public new static IEnumerable<LessonSlideType> All()
        {
            return new[] { LISTITEMSLIDETYPE, IMAGESLIDETYPE, VIDEOSLIDETYPE, EXTERNALLINKSLIDETYPE, QASLIDETYPE };
        }
    }
}
