using System.Collections.Generic;
namespace Enums
{
	/// <summary>
	/// How a text is laid out: plain text (0) or HTML markup (1).
	/// </summary>
	public class TextType : WCCEnum
	{
		public static TextType TEXT { get; } = new TextType(0, "Text");
		public static TextType HTML { get; } = new TextType(1, "Html");
		public TextType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		public new static IEnumerable<TextType> All()
		{
			return new[] { TEXT, HTML };
		}
	}
}
