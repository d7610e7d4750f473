/*
 * The single MainModel holds the tray menu label strings. It is created when the type is first
 * used, and its properties stay null until they are set.
 */
namespace SystrayComponent.Models
{
    /// <summary>
    /// The menu texts, filled from Resources_String\&lt;language&gt;.resx and Strings_Json.
    /// </summary>
    public class MainModel
    {
        /// <summary>
        /// CreateInstance returns the same object on every read, so all writers and readers share
        /// one set of labels.
        /// </summary>
        public static MainModel CreateInstance { get; } = new MainModel();

        public string strTrayLaunch { get; set; }
        public string strTrayLaunchControlCenter { get; set; }
        public string strTrayOperatingModes { get; set; }
        public string strTrayGamingMode { get; set; }
        public string strTrayOfficeMode { get; set; }
        public string strTrayBalanceMode { get; set; }
        public string strTray20dbMode { get; set; }
        public string strTrayBasicMode { get; set; }
        public string strTraySilentMode { get; set; }
        public string strTrayTurboMode { get; set; }
        public string strTrayCustomMode { get; set; }
        public string strTrayExit { get; set; }
    }
}
