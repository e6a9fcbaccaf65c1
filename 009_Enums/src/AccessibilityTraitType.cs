/*
 * Defines five accessibility traits, numbered 0 to 4, as shared singleton instances of the WCCEnum
 * base, each pairing a number with a display name.
 */
using System.Collections.Generic;
namespace Enums
{
    public class AccessibilityTraitType : WCCEnum
    {
        public static AccessibilityTraitType NONE { get; } = new AccessibilityTraitType(0, "None");
        public static AccessibilityTraitType BUTTON { get; } = new AccessibilityTraitType(1, "Button");
        public static AccessibilityTraitType HEADER { get; } = new AccessibilityTraitType(2, "Header");
        public static AccessibilityTraitType BACKBUTTON { get; } = new AccessibilityTraitType(3, "BackButton");
        public static AccessibilityTraitType VIEW { get; } = new AccessibilityTraitType(4, "View");
        public AccessibilityTraitType(int val, string name): base(val, name) {
            Value = val;
            Name = name;
        }

        /// <summary>
        /// Builds a new array on each call, holding all five traits in value order; it hides the
        /// base All, so only calls made through this type reach it.
        /// </summary>
        public new static IEnumerable<AccessibilityTraitType> All()
        {
            return new[] { NONE, BUTTON, HEADER, BACKBUTTON, VIEW };
        }
    }
}
