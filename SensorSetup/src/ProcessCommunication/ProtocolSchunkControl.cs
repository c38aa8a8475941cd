/*
 * Edits the Schunk protocol settings of a SensorGlobal: module ID, group ID, unit system and the
 * notification flag. The sensor constructor builds the unit list and then calls updateFromData to
 * fill the controls from the sensor; Commit writes the controls back, calls sensor.Commit and
 * reports whether a restart is needed. Each ID box is checked twice: TextChanged sets an inline
 * error marker while typing, and Validating shows a message box and keeps focus until the text is
 * an integer from 0 to 255. With the parameterless constructor, sensor stays null, so
 * updateFromData and Commit return at once.
 */
using Sensor.Core;
using Sensor.Model;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// GUI für den Modus Schunk
    /// </summary>
    public partial class ProtocolSchunkControl : ProtocolControl
    {
        // ----------------------------------------------------------------------

        /// <summary>
        /// Maßeinheit mit Anzeigenamen
        /// </summary>
        internal class SystemOfUnits
        {
            private SensorGlobal.SystemOfUnitsTypes UnitType;
            private string Name;

            public SystemOfUnits(SensorGlobal.SystemOfUnitsTypes SystemOfUnitsType, string Name)
            {
                this.SystemOfUnitsType = SystemOfUnitsType;
                this.Name = Name;
            }

            public SensorGlobal.SystemOfUnitsTypes SystemOfUnitsType
            {
                get { return UnitType; }
                set { UnitType = value; }
            }

            /// <summary>
            /// The combo box shows this value, because the designer sets its DisplayMember to
            /// "Text".
            /// </summary>
            public string Text
            {
                get { return Name; }
                set { Name = value; }
            }
        }

        /// <summary>
        /// Anzeigename
        /// </summary>
        public override string ProtocolName
        {
            get { return Properties.Resources.ProtocolSchunkName; }
        }

        /// <summary>
        /// Kommunikationstyp
        /// </summary>
        public override SensorGlobal.ProtocolTypes ProtocolType
        {
            get { return SensorGlobal.ProtocolTypes.Schunk; }
        }


        /// <summary>
        /// Sensordaten
        /// </summary>
        private SensorGlobal sensor;

        /// <summary>
        /// Liste der verfügbaren Maßeinheiten
        /// </summary>
        SystemOfUnits[] Units;
        /// <summary>
        /// Created in InitializeComponent inside the components container, so it is disposed with
        /// the control; it never blinks.
        /// </summary>
        private ErrorProvider errorProvider;

        // --------------------------------------------------------------

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ProtocolSchunkControl()
        {
            InitializeComponent();
            // Without a sensor there is nothing to edit, so the control stays disabled.
            Enabled = false;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="sensor">Sensordaten</param>
        public ProtocolSchunkControl(SensorGlobal sensor)
        {
            InitializeComponent();

            // Sensor speichern
            this.sensor = sensor;

            // Maßeinheiten füllen
            Units = new SystemOfUnits[2];
            // The array order is the order in the combo box, so index 0 (mm) is the fallback
            // chosen in updateFromData.
            Units[0] = new SystemOfUnits(SensorGlobal.SystemOfUnitsTypes.mm, Properties.Resources.SchunkSystemOfUnits1);
            Units[1] = new SystemOfUnits(SensorGlobal.SystemOfUnitsTypes.microm, Properties.Resources.SchunkSystemOfUnits2);

            // Formular aktualisieren
            updateFromData();
        }

        /// <summary>
        /// Inhalt aktualisieren
        /// </summary>
        private void updateFromData()
        {
            // Sensor prüfen
            if (sensor == null)
                return;

            // Felder aktualisieren
            ModulIDBox.Text = sensor.SchunkModuleID.ToString();
            GroupIDBox.Text = sensor.SchunkGroupID.ToString();

            // Engieinheiten auffüllen
            SystemOfUnitsBox.Items.Clear();
            foreach (SystemOfUnits Unit in Units)
            {
                // Items.Add returns the new item's index, so the matching entry can be selected
                // while the list is built; for example, a sensor set to microm selects index 1.
                int Index = SystemOfUnitsBox.Items.Add(Unit);

                // Eintrag selektieren, falls er Konfiguration entspricht
                if (sensor.SystemOfUnits == Unit.SystemOfUnitsType)
                    SystemOfUnitsBox.SelectedIndex = Index;
            }

            // Falls keine Engieinheiten matchen, den ersten Eintrag auswählen
            if (SystemOfUnitsBox.SelectedIndex == -1)
                SystemOfUnitsBox.SelectedIndex = 0;

            // Benachrichtigungen freigeben
            NotificationCheckBox.Checked = sensor.NotificationEnabled;
        }

        // --------------------------------------------------------------

        /// <summary>
        /// Änderungen im Formular übernehmen
        /// </summary>
        /// <returns>
        /// true, falls ein Neustart des Sensors notwendig ist
        /// </returns>
        public override bool Commit()
        {
            // Sensor prüfen
            if (sensor == null)
                return false;

            // Rückgabewert
            bool Restart = false;

            // Modulid
            int TmpModulId = Int32.Parse(ModulIDBox.Text);
            // Restart is only flagged on a real change; a box showing "5" with a stored 5 leaves
            // it false.
            if (TmpModulId != sensor.SchunkModuleID)
            {
                sensor.SchunkModuleID = TmpModulId;
                Restart = true;
            }

            // Gruppenid
            int TmpGroupId = Int32.Parse(GroupIDBox.Text);
            // Same rule as the module ID: only a different group ID sets Restart.
            if (TmpGroupId != sensor.SchunkGroupID)
            {
                sensor.SchunkGroupID = TmpGroupId;
                Restart = true;
            }

            // Maßeinheiten
            sensor.SystemOfUnits = (SystemOfUnitsBox.SelectedItem as SystemOfUnits).SystemOfUnitsType;

            // Benachrichtigungen freigeben
            sensor.NotificationEnabled = NotificationCheckBox.Checked;

            // Änderungen übernehmen
            sensor.Commit();

            // The unit system and notification flag are saved as well, but they never set Restart;
            // only the two IDs do.
            return Restart;
        }

        // --------------------------------------------------------------

        /// <summary>
        /// Event-Listener für Textänderungen
        /// </summary>
        /// <param name="sender">Textbox</param>
        /// <param name="e"></param>
        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            // Text prüfen
            if (sender != null && sender is TextBox)
            {
                TextBox TypeBox = sender as TextBox;
                // Typ auslesen
                try
                {
                    // Parse failures land in the catch blocks below: "abc" gives FormatException,
                    // and "99999999999" gives OverflowException, which gets the range message.
                    int value = Int32.Parse(TypeBox.Text);
                    // Any earlier marker is cleared first, so a valid value removes it; the range
                    // check below may set it again, as "300" does.
                    errorProvider.SetError(TypeBox, "");
                    // Überprüfung des Parameters
                    if (value < 0 || value > 255)
                    {
                        // Fehler setzen
                        errorProvider.SetError(TypeBox, String.Format(Properties.Resources.FromToIntegerError, 0, 255));
                    }
                }
                catch (OverflowException) {  // Zahl zu groß
                    errorProvider.SetError(TypeBox, String.Format(Properties.Resources.FromToIntegerError, 0, 255));
                }
                catch (FormatException)
                {
                    errorProvider.SetError(TypeBox, Properties.Resources.OnlyDigitsError);
                }
                catch { // ignore
                }
            }

        }
        /// <summary>
        /// Prüft, ob der Text eine ganze Zahl zwischen 0 und 255 ist
        /// </summary>
        /// <param name="text">Eingabetext</param>
        private bool IntegerValidating(string text)
        {
            // Unlike the TextChanged handler, TryParse is used here, so bad text reaches the false
            // branch without an exception.
            int test;
            // Test: Int?
            if (int.TryParse(text, out test) && test >= 0 && test <= 255)
                return true;
            else
            {
                // Shows a message box with the bounds 0 and 255 filled into the resource text.
                ErrorBox.Show(String.Format(Properties.Resources.IntegerErrorText, 0, 255));
                return false;
            }
        }

        private void TextBoxValidating(object sender, CancelEventArgs e)
        {
            TextBox box = sender as TextBox;
            if (box != null)
            {
                // Setting Cancel keeps focus in the box, so the user cannot leave it while it
                // holds text such as "-1" or "256".
                if (!IntegerValidating(box.Text))
                    e.Cancel = true;
            }
        }
        // ----------------------------------------------------------------------
    }
}
