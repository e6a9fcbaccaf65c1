namespace Extensions
{
    /// <summary>
    /// Text log of the camera and push notification steps, for debugging on the device.
    /// </summary>
    public static class CameraLog
    {
        public static string logInfo = "";
    }
}
