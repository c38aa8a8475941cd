using System.Windows.Forms;
using Sensor.Session;


namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    ///  Benutzeroberfläche für den ProtocolType.None.
    /// </summary>
    public partial class ChooseOutputDeactivated : UserControl, ISessionController
    {
        /// <summary>
        /// Referenz auf das verbundene SessionController-Objekt
        /// </summary>
        private SessionController sessionController;

        /// <summary>
        /// Only lays out the notice label; the session controller stays null until the view assigns
        /// it through the property below.
        /// </summary>
        public ChooseOutputDeactivated()
        {
            InitializeComponent();
        }

        /// <summary>
        /// SessionController verkapselnde Property
        /// im Interface Sensor.Session.ISessionController definiert
        /// sie wird von der View zur Laufzeit mit der entsprechenden Referenz
        /// befüllt
        /// </summary>
        #region ISessionController Members

        public SessionController SessionController
        {
            get
            {
                return sessionController;
            }
            set
            {
                // Stored as given, with no check, so null is accepted.
                sessionController = value;
            }
        }

        #endregion
    }
}
