namespace AudienceNetwork
{
    /// <summary>
    /// The purpose of this class is to provide information about the current version of the SDK.
    /// </summary>
    public class SdkVersion
    {
        /// <summary>
        /// Hard-coded SDK version string; it changes only when edited here.
        /// </summary>
        public static string Build {  get { return "4.13.1"; } }
    }
}
