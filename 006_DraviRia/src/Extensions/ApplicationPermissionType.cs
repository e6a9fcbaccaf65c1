/*
 * Names the kinds of device permission the app can ask for.
 */
namespace DraviRia.Extensions
{
	public enum ApplicationPermissionType
	{
		Location,
		Notifications,
		Calendar,
		Photos,
		Camera
	}
}
