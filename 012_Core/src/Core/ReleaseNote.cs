/*
 * Json.NET data objects for release notes: a MobileReleaseNote holds current and minimum version
 * strings and an array of groups, and each group holds an array of detail entries.
 */
using Newtonsoft.Json;

namespace Core
{
	public class MobileReleaseGroupNotes : DataObjects.MobileBaseDO
	{
		[JsonProperty("DetailGroup")]
		public int DetailGroup { get; set; }

		[JsonProperty("GroupDetails")]
		public MobileReleaseNoteGroupDetails [] GroupDetails { get; set; }

		/// <summary>
		/// Holds the same element type as GroupDetails but as an ObservableCollection; nothing in
		/// this file copies between the two.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection <MobileReleaseNoteGroupDetails> Details { get; set; }

		public string Title { get; set; }
		public string VersionImage { get; set; }
	}

	public class MobileReleaseNote : DataObjects.MobileBaseDO
	{
		[JsonProperty("CurrentVersionNumber")]
		public string CurrentVersionNumber { get; set; }

		[JsonProperty("MinimumVersionNumber")]
		public string MinimumVersionNumber { get; set; }

		[JsonProperty("GroupList")]
		public MobileReleaseGroupNotes [] GroupList { get; set; }
	}

	public class MobileReleaseNoteGroupDetails : DataObjects.MobileBaseDO
	{
		/// <summary>
		/// The JSON key DetailDesc maps to the longer property name DetailsDescription.
		/// </summary>
		[JsonProperty("DetailDesc")]
		public string DetailsDescription { get; set; }

		[JsonProperty("DeviceType")]
		public int DeviceType { get; set; }

		[JsonProperty("VersionNumber")]
		public string VersionNumber { get; set; }

		/// <summary>
		/// The release date is kept as a raw string, with no date parsing here.
		/// </summary>
		[JsonProperty("ReleaseDate")]
		public string ReleaseDate { get; set; }
	}
}
