namespace Enums
{
	/// <summary>
	/// Kinds of text line on a list slide, numbered as the server's TextTypeID (1 to 6); 5 is a
	/// link, which may carry an image.
	/// </summary>
	public enum TextTypeEnum
	{
		LINE = 1,
		BULLET = 2,
		PARAGRAPHDEFAULT = 3,
		PARAGRAPHLARGE = 4,
		URL = 5,
		IMAGEURL = 6
	}
}
