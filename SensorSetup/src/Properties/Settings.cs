/*
 * Typed settings built on ApplicationSettingsBase. Every property casts the object that the base
 * indexer holds under the property's own name, so the indexer key must match the property name or
 * the lookup throws at run time. User-scoped values have setters. The application-scoped ones have
 * only getters and come from their default or from the application's configuration file. Defaults
 * are strings that the settings system converts to the property type when nothing is stored, so
 * "1200, 850" becomes a Size of 1200 by 850 and "Normal" becomes the FormWindowState of that name.
 */
namespace Sensor.Properties {
    using System.Configuration;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    // The program's settings: the window, the view, the devices and the user's choices. User-scoped
    // values are stored per user when the main window closes (MainForm.saveSettings).
    internal sealed partial class Settings : ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so that its values can be used from several threads. It
        /// is built once, when the class is first used, and Default hands out this one shared
        /// instance.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string WorkDirectory {
            // Empty until a directory is set; nothing here checks that the path exists.
            get { return ((string)(this["WorkDirectory"])); }
            set { this["WorkDirectory"] = value; }
        }
        
        // "(Default)" is the invariant culture, which means: use the system's language.
        [UserScopedSetting()]
        [DefaultSettingValue("(Default)")]
        public CultureInfo UICulture {
            get { return ((CultureInfo)(this["UICulture"])); }
            set { this["UICulture"] = value; }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("0")]
        public int ShownResultType {
            get { return ((int)(this["ShownResultType"])); }
            set { this["ShownResultType"] = value; }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("100")]
        public int DisplayedResultCount {
            // Neither this count nor DisplayedImageCount is range-checked here, so zero or a
            // negative number is stored and returned as given.
            get { return ((int)(this["DisplayedResultCount"])); }
            set { this["DisplayedResultCount"] = value; }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("10")]
        public int DisplayedImageCount {
            get { return ((int)(this["DisplayedImageCount"])); }
            set { this["DisplayedImageCount"] = value; }
        }
        
        // The manually added network devices, "address:port|name,...".
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string NetworkDevices {
            get { return ((string)(this["NetworkDevices"])); }
            set { this["NetworkDevices"] = value; }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string LastDevice {
            get { return ((string)(this["LastDevice"])); }
            set { this["LastDevice"] = value; }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("1200, 850")]
        public Size WindowSize {
            get { return ((Size)(this["WindowSize"])); }
            set { this["WindowSize"] = value; }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("0, 0")]
        public Point WindowLocation {
            // The default 0, 0 is the origin of screen coordinates, the top left corner of the
            // primary screen.
            get { return ((Point)(this["WindowLocation"])); }
            set { this["WindowLocation"] = value; }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("Normal")]
        public FormWindowState WindowState {
            get { return ((FormWindowState)(this["WindowState"])); }
            set { this["WindowState"] = value; }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("Standard")]
        public string LastView {
            get { return ((string)(this["LastView"])); }
            set { this["LastView"] = value; }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool ViewStatusBar {
            get { return ((bool)(this["ViewStatusBar"])); }
            set { this["ViewStatusBar"] = value; }
        }
        
        [ApplicationScopedSetting()]
        [DefaultSettingValue("False")]
        public bool ShowVersion {
            // Only a getter, because saving the settings writes user-scoped values only.
            get { return ((bool)(this["ShowVersion"])); }
        }
        
        // The help files next to the program, in German and in English.
        [ApplicationScopedSetting()]
        [DefaultSettingValue("Help_de.chm")]
        public string HelpDE {
            get { return ((string)(this["HelpDE"])); }
        }
        
        [ApplicationScopedSetting()]
        [DefaultSettingValue("Help_en.chm")]
        public string HelpEN {
            get { return ((string)(this["HelpEN"])); }
        }
    }
}
