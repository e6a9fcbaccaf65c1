/*
 * Subclasses Label so that each change of CustomText rescans the new text for http or https links
 * wrapped in parentheses and rebuilds Hyperlinks with one entry per match. The list is cleared and
 * refilled in place rather than replaced, so Hyperlinks is never assigned a new value here.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace DraviRia.Extensions.Views
{
    public class HyperLinkLabel : Label
    {

        /// <summary>
        /// Each label gets its own new list from defaultValueCreator, so clearing and adding in one
        /// label leaves other labels' lists untouched.
        /// </summary>
        public static readonly BindableProperty HyperlinksProperty = BindableProperty.Create(
            propertyName: "Hyperlinks",
            returnType: typeof(List<Core.HyperlinkInfo>),
            declaringType: typeof(HyperLinkLabel),
            defaultValue: new List<Core.HyperlinkInfo>(),
            defaultBindingMode: BindingMode.OneWay,
            defaultValueCreator: bindable => new List<Core.HyperlinkInfo>());
        public List<Core.HyperlinkInfo> Hyperlinks
        {
            get
            {
                return (List<Core.HyperlinkInfo>)GetValue(HyperlinksProperty);
            }
            set
            {
                SetValue(HyperlinksProperty, value);
            }
        }

        /// <summary>
        /// Each CustomText change passes the new text straight to ExtractHyperlinks.
        /// </summary>
        public static readonly BindableProperty CustomTextProperty = BindableProperty.Create<HyperLinkLabel, string>(
            p => p.CustomText, 
            defaultValue: string.Empty,
            propertyChanged: (bindable, oldValue, newValue) => ((HyperLinkLabel)bindable).ExtractHyperlinks(newValue));
        public string CustomText
        {
            get
            {
                return (string)GetValue(CustomTextProperty);
            }
            set
            {
                SetValue(CustomTextProperty, value);
            }
        }

        public void ExtractHyperlinks(string text)
        {
            // Whatever list Hyperlinks currently holds is emptied, including one assigned from
            // outside.
            Hyperlinks.Clear();
            // Null or empty text leaves Hyperlinks empty.
            if (!string.IsNullOrEmpty(text))
            {
                // Regular expression to find hyperlink patterns
                string pattern = @"\(https?:\/\/[^\s\)]+\)";
                MatchCollection matches = Regex.Matches(text, pattern);

                foreach (Match match in matches)
                {
                    string hyperlink = match.Value.Trim(new char[] { '(', ')' });
                    // This is the position of the opening '(' in text, so the URL itself starts
                    // one character later (5 in the example).
                    int startIndex = match.Index;

                    Console.WriteLine($"Extracted Hyperlink: {hyperlink}, Start Index: {startIndex}");
                    // Adds to the list, which was cleared above.
                    Hyperlinks.Add(new Core.HyperlinkInfo
                    {
                        Text = hyperlink,
                        Url = hyperlink,
                        StartIndex = startIndex,
                    });
                }
            }
        }
    }
}
