/*
 * Holds a hyperlink's display text, its start offset and target address; Length always follows
 * Text.
 */
namespace Core
{
public class HyperlinkInfo
	{
		public string Text { get; set; } = string.Empty;
		public int StartIndex { get; set; }
		public int Length => Text.Length;
		public string Url { get; set; } = string.Empty;
	}
}
