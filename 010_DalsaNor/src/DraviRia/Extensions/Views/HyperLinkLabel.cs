using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace DraviRia.Extensions.Views
{
    public class HyperLinkLabel : Label
    {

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

        public static readonly BindableProperty CustomTextProperty = BindableProperty.Create<HyperLinkLabel, string>(
            p => p.CustomText, 
            defaultValue: string.Empty);
        public string CustomText
        {
            get
            {
                return (string)GetValue(CustomTextProperty);
            }
            set
            {
                SetValue(CustomTextProperty, value);
                // Runs only through this setter; a binding that writes CustomTextProperty directly
                // skips extraction.
                ExtractHyperlinks(value);
            }
        }

        public void ExtractHyperlinks(string text)
        {
            // Null or empty text leaves Hyperlinks unchanged.
            if (!string.IsNullOrEmpty(text))
            {
                // Regular expression to find hyperlink patterns
                string pattern = @"\(https?:\/\/[^\s\)]+\)";
                MatchCollection matches = Regex.Matches(text, pattern);

                foreach (Match match in matches)
                {
                    string hyperlink = match.Value.Trim(new char[] { '(', ')' });
                    // Index of the opening parenthesis in the full text, not of the link itself.
                    int startIndex = match.Index;

                    Console.WriteLine($"Extracted Hyperlink: {hyperlink}, Start Index: {startIndex}");
                    // Appends to the existing list without clearing it, so setting CustomText
                    // again adds the same links a second time.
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
