namespace Sensor.Forms
{
    /// <summary>
    /// Typ der Ansicht.
    /// </summary>
    public enum ViewType
    {
        /// <summary>
        /// Unbestimmte Ansicht.
        /// </summary>
        None = 0,

        /// <summary>
        /// Standard-Bedienoberfläche.
        /// </summary>
        Default = 1,

        /// <summary>
        /// Einfache Bedienoberfläche.
        /// </summary>
        Monitoring = 2,

        /// <summary>
        /// Stichproben-Bedienoberfläche.
        /// </summary>
        Batchtest = 3,

        /// <summary>
        /// Kalibrier-Bedienoberfläche.
        /// </summary>
        Calibration = 4,

        /// <summary>
        /// Vom Benutzer impelmentiert.
        /// </summary>
        User = 255,

        // The names under which the main window and the view files know these types.
        Offline = None,
        Image = None,
        Online = Default,
        UserDefined = User,

        /// <summary>
        /// Monitoring and calibration in one view.
        /// </summary>
        MonitoringCalibration = 5
    }
}
