/*
 * Defines three media kinds as singleton WCCEnum instances: audio 0, video 1 and image 2.
 */
using System.Collections.Generic;
namespace Enums
{
	public class ContentType : WCCEnum
	{
		public static ContentType AUDIO { get; } = new ContentType(0, "Audio");
		public static ContentType VIDEO { get; } = new ContentType(1, "Video");
		public static ContentType IMAGE { get; } = new ContentType(2, "Image");
		public ContentType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		public new static IEnumerable<ContentType> All()
		{
			// Builds a fresh three-element array on each call, in value order.
			return new[] { AUDIO, VIDEO, IMAGE };
		}
	}
}
